using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BelreNia
{
    public partial class MainForm : Form
    {
        private void SelectAllOnEnter(Object sender, EventArgs e)
        {
            // While the box still holds the placeholder text, selecting all of it lets the first
            // keystroke replace it.
            if (NetworkKeyTextBox.Text == "192.168.XXX.XXX")
            {
                NetworkKeyTextBox.SelectAll();
            }
        }

        private void RestrictToDigitsKeyPress1(Object sender, KeyPressEventArgs e)
        {
            // 48 to 57 are '0' to '9', and 8 is Backspace. Every other key character is swallowed,
            // Ctrl+V and Ctrl+C included. Text set in code or pasted from the context menu does
            // not pass through here.
            if (e.KeyChar < 48 || e.KeyChar > 57)
            {
                if (e.KeyChar != 8) { e.Handled = true; }
            }
        }

        /// <summary>
        /// Same rule as RestrictToDigitsKeyPress1, with one handler per box; the copies must be
        /// kept in step.
        /// </summary>
        private void RestrictToDigitsKeyPress2(Object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar < 48 || e.KeyChar > 57)
            {
                if (e.KeyChar != 8) { e.Handled = true; }
            }
        }

        private void RestrictToDigitsKeyPress3(Object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar < 48 || e.KeyChar > 57)
            {
                if (e.KeyChar != 8) { e.Handled = true; }
            }
        }

        private void RestrictToDigitsKeyPress4(Object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar < 48 || e.KeyChar > 57)
            {
                if (e.KeyChar != 8) { e.Handled = true; }
            }
        }

        private void RestrictToDigitsKeyPress5(Object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar < 48 || e.KeyChar > 57)
            {
                if (e.KeyChar != 8) { e.Handled = true; }
            }
        }

        private void RestrictToDigitsKeyPress6(Object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar < 48 || e.KeyChar > 57)
            {
                if (e.KeyChar != 8) { e.Handled = true; }
            }
        }

        private void RestrictToDigitsKeyPress7(Object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar < 48 || e.KeyChar > 57)
            {
                if (e.KeyChar != 8) { e.Handled = true; }
            }
        }

        private void RestrictToDigitsKeyPress8(Object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar < 48 || e.KeyChar > 57)
            {
                if (e.KeyChar != 8) { e.Handled = true; }
            }
        }

        private void RestrictToDigitsKeyPress9(Object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar < 48 || e.KeyChar > 57)
            {
                if (e.KeyChar != 8) { e.Handled = true; }
            }
        }

        private void RestrictToDigitsKeyPress10(Object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar < 48 || e.KeyChar > 57)
            {
                if (e.KeyChar != 8) { e.Handled = true; }
            }
        }

        private void RestrictToDigitsKeyPress11(Object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar < 48 || e.KeyChar > 57)
            {
                if (e.KeyChar != 8) { e.Handled = true; }
            }
        }

        private void RestrictToDigitsKeyPress12(Object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar < 48 || e.KeyChar > 57)
            {
                if (e.KeyChar != 8) { e.Handled = true; }
            }
        }

        private void ClampOctetBox1(Object sender, EventArgs e)
        {
            Int32 num;

            // Text that does not parse, such as an empty box or digits beyond Int32 range, is left
            // as is. Only values above 255 change, so 300 becomes 255.
            if (Int32.TryParse(OctetBox1.Text, out num))
            {
                if (num > 255)
                {
                    OctetBox1.Text = "255";
                    // Setting Text moves the caret to the start. Putting it back at the end keeps
                    // further typing in order.
                    OctetBox1.SelectionStart = OctetBox1.Text.Length;
                }
            }
        }

        /// <summary>
        /// Same clamp as ClampOctetBox1, applied to this box.
        /// </summary>
        private void ClampOctetBox2(Object sender, EventArgs e)
        {
            Int32 num;

            if (Int32.TryParse(OctetBox2.Text, out num))
            {
                if (num > 255)
                {
                    OctetBox2.Text = "255";
                    OctetBox2.SelectionStart = OctetBox2.Text.Length;
                }
            }
        }

        private void ClampOctetBox3(Object sender, EventArgs e)
        {
            Int32 num;

            if (Int32.TryParse(OctetBox3.Text, out num))
            {
                if (num > 255)
                {
                    OctetBox3.Text = "255";
                    OctetBox3.SelectionStart = OctetBox3.Text.Length;
                }
            }
        }

        private void ClampOctetBox4(Object sender, EventArgs e)
        {
            Int32 num;

            if (Int32.TryParse(OctetBox4.Text, out num))
            {
                if (num > 255)
                {
                    OctetBox4.Text = "255";
                    OctetBox4.SelectionStart = OctetBox4.Text.Length;
                }
            }
        }

        private void ClampOctetBox5(Object sender, EventArgs e)
        {
            Int32 num;

            if (Int32.TryParse(OctetBox5.Text, out num))
            {
                if (num > 255)
                {
                    OctetBox5.Text = "255";
                    OctetBox5.SelectionStart = OctetBox5.Text.Length;
                }
            }
        }

        private void ClampOctetBox6(Object sender, EventArgs e)
        {
            Int32 num;

            if (Int32.TryParse(OctetBox6.Text, out num))
            {
                if (num > 255)
                {
                    OctetBox6.Text = "255";
                    OctetBox6.SelectionStart = OctetBox6.Text.Length;
                }
            }
        }

        private void ClampOctetBox7(Object sender, EventArgs e)
        {
            Int32 num;

            if (Int32.TryParse(OctetBox7.Text, out num))
            {
                if (num > 255)
                {
                    OctetBox7.Text = "255";
                    OctetBox7.SelectionStart = OctetBox7.Text.Length;
                }
            }
        }

        private void ClampOctetBox8(Object sender, EventArgs e)
        {
            Int32 num;

            if (Int32.TryParse(OctetBox8.Text, out num))
            {
                if (num > 255)
                {
                    OctetBox8.Text = "255";
                    OctetBox8.SelectionStart = OctetBox8.Text.Length;
                }
            }
        }

        private void ClampOctetBox9(Object sender, EventArgs e)
        {
            Int32 num;

            if (Int32.TryParse(OctetBox9.Text, out num))
            {
                if (num > 255)
                {
                    OctetBox9.Text = "255";
                    OctetBox9.SelectionStart = OctetBox9.Text.Length;
                }
            }
        }

        private void ClampOctetBox10(Object sender, EventArgs e)
        {
            Int32 num;

            if (Int32.TryParse(OctetBox10.Text, out num))
            {
                if (num > 255)
                {
                    OctetBox10.Text = "255";
                    OctetBox10.SelectionStart = OctetBox10.Text.Length;
                }
            }
        }

        private void ClampOctetBox11(Object sender, EventArgs e)
        {
            Int32 num;

            if (Int32.TryParse(OctetBox11.Text, out num))
            {
                if (num > 255)
                {
                    OctetBox11.Text = "255";
                    OctetBox11.SelectionStart = OctetBox11.Text.Length;
                }
            }
        }

        private void ClampOctetBox12(Object sender, EventArgs e)
        {
            Int32 num;
            
            if (Int32.TryParse(OctetBox12.Text, out num))
            {
                if (num > 255)
                {
                    OctetBox12.Text = "255";
                    OctetBox12.SelectionStart = OctetBox12.Text.Length;
                }
            }
        }

        private void RefreshItemSelector(Object sender, EventArgs e)
        {
            // Rebinds only when the count differs. An entry renamed while the count stays the same
            // is not shown until the count changes.
            if (ItemSelector.Items.Count != ItemCodes.Count)
            {
                var previousKey = "";

                if (ItemSelector.DataSource != null)
                {
                    // Keeps the key text before the first '(' so the entry can be found again
                    // after its suffix changes; "Name (1)" gives "Name ".
                    previousKey = ((KeyValuePair<String, Int32>)ItemSelector.SelectedItem).Key.Split(new[] { '(' })[0];
                }

                ItemSelector.DataSource = new BindingSource(ItemCodes, null);
                ItemSelector.DisplayMember = "Key";
                ItemSelector.ValueMember = "Value";

                if (previousKey.Length != 0)
                {
                    // FindString matches the first item starting with the prefix, ignoring case.
                    // With no match it returns -1, which clears the selection.
                    ItemSelector.SelectedIndex = ItemSelector.FindString(previousKey);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
