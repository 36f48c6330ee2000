using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BelreNia;

/// <summary>
/// Runs BelreNia's MainForm as the program does (created and run on an STA thread of its own),
/// against the printer and port-manager stand-ins configured with the given ports. Message boxes
/// are answered and their texts kept, so none blocks a test.
/// </summary>
public sealed class FormHarness : IDisposable
{
    public static readonly string Log = Path.Combine(Path.GetTempPath(), "SlpStubCalls.log");
    public readonly List<string> Messages = new List<string>();
    /// <summary>Answers for the next YesNo message boxes; Yes when none is left.</summary>
    public readonly Queue<DialogResult> Answers = new Queue<DialogResult>();
    /// <summary>The file that the next file dialog opens.</summary>
    public string FileToOpen;
    public MainForm Form;
    readonly Thread ui;
    volatile bool watching = true;

    public FormHarness(params string[] ports)
    {
        UsePorts(ports);
        File.Delete(Log);
        ManualResetEvent shown = new ManualResetEvent(false);
        ui = new Thread(() =>
        {
            Form = new MainForm();
            Form.Shown += (s, e) => shown.Set();
            Application.Run(Form);
        });
        ui.SetApartmentState(ApartmentState.STA);
        ui.Start();
        new Thread(WatchMessageBoxes) { IsBackground = true }.Start();
        if (!shown.WaitOne(20000))
        {
            throw new TimeoutException("MainForm was not shown");
        }
    }

    /// <summary>Points the stand-ins at a settings file holding these port lines.</summary>
    public static void UsePorts(params string[] ports)
    {
        string file = Path.Combine(Path.GetTempPath(), "belrenia-test-" + Guid.NewGuid().ToString("N") + ".conf");
        File.WriteAllLines(file, ports);
        Environment.SetEnvironmentVariable("SLP_STUB_PRINTERS", file);
    }

    public static string Logged()
    {
        return File.Exists(Log) ? File.ReadAllText(Log) : "";
    }

    void WatchMessageBoxes()
    {
        while (watching)
        {
            Thread.Sleep(50);
            Form[] forms;
            try
            {
                forms = Application.OpenForms.Cast<Form>().ToArray();
            }
            catch (InvalidOperationException)
            {
                continue;
            }
            foreach (Form dialog in forms.Where(f => f.GetType().Name == "DialogForm" && FileToOpen != null))
            {
                // Mono's file dialog: type the name and press its open button.
                FileDialog owner = (FileDialog)dialog.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                string file = FileToOpen;
                FileToOpen = null;
                dialog.Invoke((MethodInvoker)(() =>
                {
                    ((Control)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner)).Text = file;
                    ((Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner)).PerformClick();
                }));
            }
            foreach (Form box in forms.Where(f => f.GetType().Name == "MessageBoxForm"))
            {
                FieldInfo text = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                FieldInfo buttons = box.GetType().GetField("msgbox_buttons", BindingFlags.NonPublic | BindingFlags.Instance);
                DialogResult answer = (MessageBoxButtons)buttons.GetValue(box) == MessageBoxButtons.YesNo
                    ? (Answers.Count > 0 ? Answers.Dequeue() : DialogResult.Yes) : DialogResult.OK;
                lock (Messages)
                {
                    Messages.Add((string)text.GetValue(box));
                }
                box.Invoke((MethodInvoker)(() => box.DialogResult = answer));
            }
        }
    }

    public T OnUi<T>(Func<T> action)
    {
        return (T)Form.Invoke(action);
    }

    public void OnUi(Action action)
    {
        Form.Invoke(action);
    }

    /// <summary>A private field of the form (a control, a flag, the device profile ...).</summary>
    public T Field<T>(string name)
    {
        return OnUi(() => (T)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form));
    }

    public void SetField(string name, object value)
    {
        OnUi(() => typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Form, value));
    }

    /// <summary>Calls a private method of the form on its UI thread.</summary>
    public object Call(string name, params object[] args)
    {
        MethodInfo method = typeof(MainForm).GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)
            .First(m => m.Name == name && m.GetParameters().Length == args.Length);
        return OnUi(() => method.Invoke(Form, args));
    }

    /// <summary>Clicks a button of the form as a user would, and returns once its work is done.</summary>
    public void Click(string button)
    {
        OnUi(() => Field<Button>(button).PerformClick());
    }

    public string[] MessagesShown()
    {
        lock (Messages)
        {
            return Messages.ToArray();
        }
    }

    public static void WaitFor(Func<bool> condition, int milliseconds = 15000)
    {
        DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
        while (!condition())
        {
            if (DateTime.Now > end)
            {
                throw new TimeoutException();
            }
            Thread.Sleep(100);
        }
    }

    /// <summary>The selector's entries as the form holds them: list text and interface code.</summary>
    public KeyValuePair<string, int>[] Ports()
    {
        return OnUi(() => Field<ComboBox>("ItemSelector").Items.Cast<KeyValuePair<string, int>>().ToArray());
    }

    public void Dispose()
    {
        if (ui.IsAlive)
        {
            OnUi(() => Form.Close());
            ui.Join(20000);
        }
        watching = false;
    }
}
