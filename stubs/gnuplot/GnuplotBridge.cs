// STAND-IN for gnuplot.exe, the Windows build of gnuplot (not part of ProAna3D).
// GnuplotLinker (QuariVex.Gnuplot) starts "gnuplot.exe" in the directory set in
// Settings > Option and writes commands for the Windows terminal to its standard input.
// This program only bridges the name and that terminal to Debian's real gnuplot: it starts
// "gnuplot" from the PATH, forwards its standard input line by line, and replaces the terminal
// name "windows" with an interactive terminal that this gnuplot has (wxt, qt or x11).
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;

namespace ProAna3D.Stubs
{
    /// <summary>
    /// Bridges gnuplot.exe to Debian's gnuplot.
    /// </summary>
    internal static class GnuplotBridge
    {
        /// <summary>
        /// "set terminal windows", also abbreviated ("set term win").
        /// </summary>
        private static readonly Regex windowsTerminal = new Regex(@"(\bset\s+t\w*\s+)win\w*");

        private static int Main(string[] args)
        {
            string terminal = InteractiveTerminal();

            Process gnuplot = new Process();
            gnuplot.StartInfo.FileName = "gnuplot";
            gnuplot.StartInfo.Arguments = args.Length == 0 ? "" : "\"" + string.Join("\" \"", args) + "\"";
            gnuplot.StartInfo.UseShellExecute = false;
            gnuplot.StartInfo.RedirectStandardInput = true;
            gnuplot.Start();

            StreamWriter input = gnuplot.StandardInput;
            input.AutoFlush = true;
            try
            {
                string line;
                while ((line = Console.In.ReadLine()) != null)
                {
                    input.WriteLine(terminal == null ? line : windowsTerminal.Replace(line, "${1}" + terminal));
                }
                input.Close();
            }
            catch (IOException)
            {
                // gnuplot has ended by itself (exit, quit).
            }
            gnuplot.WaitForExit();
            return gnuplot.ExitCode;
        }

        /// <summary>
        /// The first of wxt, qt and x11 that this gnuplot offers, or null.
        /// </summary>
        private static string InteractiveTerminal()
        {
            Process query = new Process();
            query.StartInfo.FileName = "gnuplot";
            query.StartInfo.Arguments = "-e \"print GPVAL_TERMINALS\"";
            query.StartInfo.UseShellExecute = false;
            query.StartInfo.RedirectStandardError = true;
            query.Start();
            string terminals = " " + query.StandardError.ReadToEnd().Trim() + " ";
            query.WaitForExit();

            foreach (string name in new[] { "wxt", "qt", "x11" })
            {
                if (terminals.Contains(" " + name + " "))
                {
                    return name;
                }
            }
            return null;
        }
    }
}
