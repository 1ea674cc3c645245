using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    static class Program
    {
        // args: samples file (shaft force in Nm and FFB strength as a fraction, a line each),
        // current FFB strength (%), and optionally the optimal FFB strength (%).
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Func<string, double> parse = s => double.Parse(s, CultureInfo.InvariantCulture);
            double[][] samples = File.ReadLines(args[0]).Where(line => line.Trim().Length > 0)
                .Select(line => line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Select(parse).ToArray()).ToArray();
            frmGraph form = new frmGraph();
            form.TakeData(samples.Select(s => s[0]).ToArray(), samples.Select(s => s[1]).ToArray(), samples.Length,
                args.Length > 2 ? parse(args[2]) : -1, parse(args[1]));
            Application.Run(form);
        }
    }
}
