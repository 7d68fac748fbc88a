using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using QuariVex.MyMath;
using QuariVex.SurfFile;

namespace ProAna3D.Tests
{
    /// <summary>
    /// Drives the program's windows as a user would: starts the main window, opens files the way
    /// the program does, clicks menu items and answers the modal dialogs and message boxes that
    /// they open, through the dialogs' public members.
    /// </summary>
    internal static class FormDriver
    {
        /// <summary>
        /// The main window opens each argument of its command line, and one that names neither a
        /// file nor a folder stops its start. The runner's own arguments (such as -method NAME)
        /// become folders of an empty working folder, which the program refuses with a message.
        /// </summary>
        static FormDriver()
        {
            Directory.SetCurrentDirectory(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "FormDriver")).FullName);
            foreach (string arg in Environment.GetCommandLineArgs().Skip(1))
                if (!Path.IsPathRooted(arg) && !File.Exists(arg)) Directory.CreateDirectory(arg);
        }

        /// <summary>Texts of the message boxes closed during the last Run</summary>
        public static readonly List<string> Messages = new List<string>();

        /// <summary>
        /// An answer to a modal dialog of type T: fills it and gives the result it closes with
        /// </summary>
        public static Func<Form, DialogResult?> Answer<T>(Func<T, DialogResult> fill) where T : Form
        {
            return f => (f is T) ? fill((T)f) : (DialogResult?)null;
        }

        /// <summary>
        /// Runs an action; each modal window opened meanwhile goes to the first answer that takes
        /// it. Message boxes are closed with OK (their texts go to Messages); a dialog that no
        /// answer takes is cancelled and named in Messages, so a test fails instead of hanging.
        /// </summary>
        public static void Run(Action action, params Func<Form, DialogResult?>[] answers)
        {
            Messages.Clear();
            HashSet<Form> answered = new HashSet<Form>();
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!f.Modal || !f.Visible || answered.Contains(f)) continue;
                    answered.Add(f);
                    FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    DialogResult? result = null;
                    if (text != null)
                    {
                        Messages.Add((string)text.GetValue(f));
                        result = answers.Select(a => a(f)).FirstOrDefault(r => r != null) ?? DialogResult.OK;
                    }
                    else
                    {
                        result = answers.Select(a => a(f)).FirstOrDefault(r => r != null);
                        if (result == null)
                        {
                            Messages.Add("unanswered dialog: " + f.GetType().Name);
                            result = DialogResult.Cancel;
                        }
                    }
                    f.DialogResult = result.Value;
                }
            };
            timer.Start();
            try
            {
                action();
                Application.DoEvents();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
        }

        /// <summary>Answers Mono's file dialog as a user does: types the name and presses Open/Save</summary>
        public static Func<Form, DialogResult?> FileAnswer(string path)
        {
            return f =>
            {
                if (f.GetType().Name != "DialogForm") return null;
                f.Controls.OfType<ComboBox>().Last(c => c.GetType() == typeof(ComboBox)).Text = path;
                f.Controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
                return DialogResult.OK;
            };
        }

        /// <summary>
        /// Starts the main window as Main does (without its message loop) on known values of what
        /// the Settings menu changes, so that no test inherits them from an earlier run: no trend
        /// removal, no reversed Y, micro-metre units in the main key and in each view's key; then
        /// the given name/value pairs of the main key
        /// </summary>
        public static ProAna3DMainForm StartMainForm(params object[] values)
        {
            foreach (string view in new[] { "", "\\" + ProAna3DMainForm.STR_REG_KEY_PROFILE_2D, "\\" + ProAna3DMainForm.STR_REG_KEY_CONTOUR,
                "\\" + ProAna3DMainForm.STR_REG_KEY_SLOPE_CONTOUR, "\\" + ProAna3DMainForm.STR_REG_KEY_TOPO3D })
            {
                using (RegistryKey k = Registry.CurrentUser.CreateSubKey(ProAna3DMainForm.STR_REG_KEY_BASE + view))
                {
                    k.SetValue(ProAna3DMainForm.STR_REG_KEY_UNIT_XY, (int)UnitPrefix.u);
                    k.SetValue(ProAna3DMainForm.STR_REG_KEY_UNIT_Z, (int)UnitPrefix.u);
                }
            }
            using (RegistryKey k = Registry.CurrentUser.CreateSubKey(ProAna3DMainForm.STR_REG_KEY_BASE))
            {
                object[] all = new object[] { ProAna3DMainForm.STR_REG_KEY_SHAPE_REMOVAL_PLANE, "False",
                    ProAna3DMainForm.STR_REG_KEY_REVERSE_Y_DIR, "False" }.Concat(values).ToArray();
                for (int i = 0; i < all.Length; i += 2) k.SetValue((string)all[i], all[i + 1]);
            }
            ProAna3DMainForm main = null;
            // The command line of the test runner names its own files; their messages are closed.
            Run(() => { main = new ProAna3DMainForm(); main.Show(); });
            return main;
        }

        /// <summary>
        /// Opens a file in the main window as File > Open does; returns the new child window, or
        /// null when none opened
        /// </summary>
        public static Form Open(ProAna3DMainForm main, string fileName, params Func<Form, DialogResult?>[] answers)
        {
            return NewChild(main, () => typeof(ProAna3DMainForm)
                .GetMethod("RoughnessFileOpen", BindingFlags.NonPublic | BindingFlags.Instance, null,
                    new[] { typeof(string), typeof(int) }, null)
                .Invoke(main, new object[] { fileName, 0 }), answers);
        }

        /// <summary>
        /// Clicks a menu item of a window, given by its path of texts ("Processing/Manipulation/Inversion")
        /// </summary>
        public static void Click(Form form, string path, params Func<Form, DialogResult?>[] answers)
        {
            Menu menu = form.Menu;
            foreach (string name in path.Split('/'))
            {
                menu = menu.MenuItems.Cast<MenuItem>().First(m => m.Text.Replace("&", "") == name);
            }
            Run(() => ((MenuItem)menu).PerformClick(), answers);
        }

        /// <summary>
        /// Saves a window's data twice by its Save as menu item (path), as UDF ASCII (the format
        /// stored under valueName in its registry key) into new files, so that no file of an
        /// earlier run asks to be overwritten; returns the second file
        /// </summary>
        public static string SaveAsTwice(Form window, string regKey, string valueName, string path)
        {
            using (RegistryKey k = Registry.CurrentUser.OpenSubKey(regKey, true))
                k.SetValue(valueName, (int)SurfFileSaveFormat.UDFASCII);
            string file = null;
            for (int i = 0; i < 2; i++)
            {
                file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".sdf");
                Click(window, path, FileAnswer(file));
            }
            return file;
        }

        /// <summary>
        /// Opens the menus of the main window's menu bar along a path of texts as a user does (each
        /// one's Popup runs) and returns the item at its end. Under Mono the bar shows a merged copy
        /// of the main window's and the active child's menus.
        /// </summary>
        public static MenuItem Shown(Form main, string path)
        {
            Menu menu = (Menu)typeof(Form).GetProperty("ActiveMenu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
            foreach (string name in path.Split('/'))
            {
                menu = menu.MenuItems.Cast<MenuItem>().First(m => m.Text.Replace("&", "") == name);
                typeof(MenuItem).GetMethod("OnPopup", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(menu, new object[] { EventArgs.Empty });
            }
            return (MenuItem)menu;
        }

        /// <summary>
        /// Runs an action and returns the window it opened in the main window, or null
        /// </summary>
        public static Form NewChild(ProAna3DMainForm main, Action action, params Func<Form, DialogResult?>[] answers)
        {
            List<Form> before = main.MdiChildren.ToList();
            Run(action, answers);
            return main.MdiChildren.Except(before).LastOrDefault();
        }
    }
}
