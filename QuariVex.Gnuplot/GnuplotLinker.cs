/*
 * Runs gnuplot as a child process with its standard input redirected, and drives it by writing one
 * command per line. Open works out the executable path from ProgramDir, starts the process, keeps
 * the stdin writer, and then sends the terminal and mouse setup built from the window, font and
 * mouse settings. Those settings are read only during that setup, so they must be set before Open
 * or before a later GnuplotInitialize call. Close releases the writer and the process handle.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;

namespace QuariVex.Gnuplot
{
    public class GnuplotLinker
    {
        private const string programExe = "gnuplot.exe";

        private Process myProcess = new Process();  // プロセス
        /// <summary>
        /// Null until a start succeeds, so until then SendCommand does nothing.
        /// </summary>
        private StreamWriter myStreamWriter;  // 標準入力

        private string programDir = "";

        private Size plotWindowSize = new Size(1231, 710);
        private Point plotWindowPosition = new Point(100, 100);
        private Font fontGlobal = new Font("Areal", 15, GraphicsUnit.Point);
        private bool useMouse = true;

        /// <summary>
        /// When true, Open does not close a process that is already running before it starts again.
        /// </summary>
        private bool openMultiple = false;

        public string ProgramDir
        {
            get { return programDir; }
            set { programDir = value; }
        }

        public bool OpenMultiple
        {
            get { return openMultiple; }
            set { openMultiple = value; }
        }

        public Size PlotWindowSize
        {
            get { return plotWindowSize; }
            set { plotWindowSize = value; }
        }

        public Point PlotWindowPosition
        {
            get { return plotWindowPosition; }
            set { plotWindowPosition = value; }
        }

        public Font FontGlobal
        {
            get { return fontGlobal; }
            set { fontGlobal = value; }
        }

        public bool UseMouse
        {
            get { return useMouse; }
            set { useMouse = value; }
        }

        // プロセスが開いているかどうか調べる
        public bool IsOpened
        {
            // Process.HasExited throws when no process was started or after Close has released it
            // (Process.Threads never throws under Mono), so an exception is read as "not running".
            get
            {
                try
                {
                    // プロセスが存在しないとき，例外が発生する
                    if (myProcess.HasExited) return false;
                }
                catch
                {
                    return false;
                }
                return true;
            }
        }

        // Gnuplotを開く
        public bool Open()
        {
            return Open(IntPtr.Zero);
        }

        // Gnuplotを開く
        public bool Open(IntPtr parentHandle)
        {
            // プロセスが開いている場合，閉じる
            if (IsOpened && (openMultiple == false))
            {
                Close();
            }

            // Gnuplotを探す
            {
                // A null ProgramDir counts as empty, and trailing spaces and backslashes are
                // removed, so "tools\bin\ " becomes "tools\bin" and then "tools\bin\gnuplot.exe";
                // an empty result leaves the bare file name.
                string dir = (programDir ?? "").TrimEnd(' ', '\\');
                if (dir.Length >= 1)
                {
                    myProcess.StartInfo.FileName =
                      dir + "\\" + GnuplotLinker.programExe;
                }
                else
                {
                    myProcess.StartInfo.FileName =
                      GnuplotLinker.programExe;
                }
            }

            // プロセスをスタートさせる
            myProcess.StartInfo.UseShellExecute = false;
            // Redirecting standard input needs UseShellExecute set to false, which the line above
            // does.
            myProcess.StartInfo.RedirectStandardInput = true;
            myProcess.StartInfo.CreateNoWindow = true;

            // エラーウィンドウを表示させるオーナーを設定
            if (parentHandle != IntPtr.Zero)
            {
                myProcess.StartInfo.ErrorDialogParentHandle = parentHandle;
            }

            try
            {
                // On failure the method returns false and leaves myStreamWriter as it was, so
                // commands may still go to an earlier writer.
                if (!myProcess.Start()) return false;
            }
            catch
            {
                return false;
            }

            myStreamWriter = myProcess.StandardInput;

            // Gnuplot初期化
            GnuplotInitialize();

            return true;
        }

        public void GnuplotInitialize()
        {
            // グラフウインドウ
            {
                // With the defaults the command ends in "size 1231,710 position 100,100", and the
                // font part uses the family name and the point size of fontGlobal.
                string s = "set terminal windows enhanced"
                  + " font \"{0},{1}\" size {2},{3}"
                  + " position {4},{5}";
                SendCommand(string.Format(s,
                  fontGlobal.FontFamily.Name, fontGlobal.SizeInPoints,
                  plotWindowSize.Width, plotWindowSize.Height,
                  plotWindowPosition.X, plotWindowPosition.Y));
            }

            string commandMouse = useMouse ? "set mouse" : "unset mouse";
            SendCommand(commandMouse);
        }

        // Gnuplotを閉じる
        public void Close()
        {
            if (!IsOpened) return;

            // Closing stdin before releasing the process object lets gnuplot see the end of its
            // input.
            myStreamWriter.Close();
            myProcess.Close();
        }

        /// <summary>
        /// Gnuplotにコマンド送る
        /// </summary>
        public void SendCommand(string command)
        {
            if (myStreamWriter != null)
            {
                // WriteLine adds the line break that ends each gnuplot command.
                myStreamWriter.WriteLine(command);
            }
        }
    }
}
