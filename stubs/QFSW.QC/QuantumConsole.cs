// Stand-in for Quantum Console's console: takes a typed line, runs it through QuantumConsoleProcessor and prints the result.
namespace QFSW.QC
{
    using System;
    using System.IO;

    /// <summary>
    /// Host API: <c>QuantumConsole.Submit("editor-info")</c> runs the line on the frame thread (call
    /// it between frames) and prints what the command returned, or the error, to
    /// <see cref="Output"/> (standard output unless set); it returns the printed text.
    /// </summary>
    public static class QuantumConsole
    {
        public static TextWriter Output { get; set; } = Console.Out;

        public static string Submit(string line)
        {
            if (string.IsNullOrWhiteSpace(line))
            {
                return string.Empty;
            }

            string text;
            try
            {
                text = QuantumConsoleProcessor.Serialize(QuantumConsoleProcessor.InvokeCommand(line));
            }
            catch (Exception exception) when (exception is ArgumentException || exception is InvalidOperationException)
            {
                text = exception.Message;
            }
            catch (Exception exception)
            {
                text = $"{exception.GetType().Name}: {exception.Message}";
            }

            if (text.Length > 0)
            {
                Output.WriteLine(text);
            }
            return text;
        }
    }
}
