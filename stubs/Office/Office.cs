// STAND-IN for Microsoft Office (Excel and Word) and its interop assemblies, which this machine
// lacks. It holds only the members that the two SlpImDB.Connect add-ins call, as plain classes
// that an example or a test creates to play Office's part. Copy puts the selection on the
// clipboard as Office does: cells tab-separated, each row ended by CRLF.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Extensibility
{
    public enum ext_ConnectMode { ext_cm_AfterStartup, ext_cm_Startup, ext_cm_External, ext_cm_CommandLine }

    public enum ext_DisconnectMode { ext_dm_HostShutdown, ext_dm_UserClosed }

    /// <summary>What Office calls on an add-in.</summary>
    public interface IDTExtensibility2
    {
        void OnConnection(object Application, ext_ConnectMode ConnectMode, object AddInInst, ref Array custom);
        void OnDisconnection(ext_DisconnectMode RemoveMode, ref Array custom);
        void OnAddInsUpdate(ref Array custom);
        void OnStartupComplete(ref Array custom);
        void OnBeginShutdown(ref Array custom);
    }
}

namespace Microsoft.Office.Core
{
    public enum MsoControlType { msoControlButton }

    public delegate void _CommandBarButtonEvents_ClickEventHandler(CommandBarButton Ctrl, ref bool CancelDefault);

    /// <summary>The host's command bars by name; a bar is made on first use.</summary>
    public class CommandBars
    {
        private readonly Dictionary<string, CommandBar> bars = new Dictionary<string, CommandBar>();

        public CommandBar this[object Index]
        {
            get
            {
                CommandBar bar;
                if (!bars.TryGetValue((string)Index, out bar))
                {
                    bar = new CommandBar();
                    bars.Add((string)Index, bar);
                }
                return bar;
            }
        }
    }

    public class CommandBar
    {
        public CommandBar()
        {
            Controls = new CommandBarControls(this);
        }

        public CommandBarControls Controls { get; private set; }

        /// <summary>The first control of the type (and, when given, the tag) on this bar, or null.</summary>
        public CommandBarControl FindControl(object Type, object Id, object Tag, object Visible, object Recursive)
        {
            foreach (CommandBarControl control in Controls)
            {
                if ((Tag == null || Tag == System.Type.Missing || Tag.Equals(control.Tag)) && control is CommandBarButton)
                {
                    return control;
                }
            }
            return null;
        }
    }

    public class CommandBarControls : IEnumerable
    {
        private readonly CommandBar parent;
        internal readonly List<CommandBarControl> items = new List<CommandBarControl>();

        internal CommandBarControls(CommandBar parent)
        {
            this.parent = parent;
        }

        public int Count { get { return items.Count; } }

        public CommandBarControl Add(object Type, object Id, object Parameter, object Before, object Temporary)
        {
            CommandBarControl control = new CommandBarButton(parent);
            items.Add(control);
            return control;
        }

        public IEnumerator GetEnumerator()
        {
            return items.ToArray().GetEnumerator();
        }
    }

    public class CommandBarControl
    {
        private readonly CommandBar parent;

        internal CommandBarControl(CommandBar parent)
        {
            this.parent = parent;
        }

        public string Caption { get; set; }

        public string Tag { get; set; }

        public void Delete(object Temporary)
        {
            parent.Controls.items.Remove(this);
        }
    }

    public class CommandBarButton : CommandBarControl
    {
        internal CommandBarButton(CommandBar parent) : base(parent)
        {
        }

        public event _CommandBarButtonEvents_ClickEventHandler Click;

        /// <summary>A user's click: raises Click.</summary>
        public void Execute()
        {
            bool cancel = false;
            if (Click != null)
            {
                Click(this, ref cancel);
            }
        }
    }
}

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Excel with one selected range.</summary>
    public class Application
    {
        public Application(string version, Range selection)
        {
            Version = version;
            Selection = selection;
            CommandBars = new Microsoft.Office.Core.CommandBars();
        }

        public string Version { get; private set; }

        public object Selection { get; set; }

        public Microsoft.Office.Core.CommandBars CommandBars { get; private set; }
    }

    /// <summary>A block of cells; enumerating it gives each cell as a range of its own.</summary>
    public class Range : IEnumerable
    {
        private readonly object[,] cells;

        public Range(object[,] cells)
        {
            this.cells = cells;
        }

        public object Value2
        {
            get { return cells.Length == 1 ? cells[0, 0] : cells; }
        }

        public IEnumerator GetEnumerator()
        {
            foreach (object cell in cells)
            {
                yield return new Range(new object[,] { { cell } });
            }
        }

        public object Copy(object Destination)
        {
            StringBuilder text = new StringBuilder();
            for (int row = 0; row < cells.GetLength(0); row++)
            {
                for (int col = 0; col < cells.GetLength(1); col++)
                {
                    text.Append(col == 0 ? "" : "\t").Append(cells[row, col]);
                }
                text.Append("\r\n");
            }
            System.Windows.Forms.Clipboard.SetText(text.ToString());
            return true;
        }
    }
}

namespace Microsoft.Office.Interop.Word
{
    /// <summary>Word's own Application property (a class can't hold a member of its own name).</summary>
    public class _Application
    {
        public Application Application { get { return (Application)this; } }
    }

    /// <summary>Word with one selection.</summary>
    public class Application : _Application
    {
        public Application(string version, Selection selection)
        {
            Version = version;
            Selection = selection;
            CommandBars = new Microsoft.Office.Core.CommandBars();
            NormalTemplate = new Template();
        }

        public string Version { get; private set; }

        public Selection Selection { get; set; }

        public Microsoft.Office.Core.CommandBars CommandBars { get; private set; }

        public object CustomizationContext { get; set; }

        public Template NormalTemplate { get; private set; }
    }

    public class Selection
    {
        public Selection(string text)
        {
            Text = text;
        }

        public string Text { get; set; }

        public void Copy()
        {
            if (Text != "")
            {
                System.Windows.Forms.Clipboard.SetText(Text);
            }
        }
    }

    public class Template
    {
        /// <summary>How often the template was saved.</summary>
        public int SaveCount { get; private set; }

        public void Save()
        {
            SaveCount++;
        }
    }
}
