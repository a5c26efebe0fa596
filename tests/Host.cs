using System;
using System.IO;

namespace pimnote.Tests
{
    static class Host
    {
        // Runs xunit.console on this assembly inside this process, test parallelism off, forms
        // one at a time on their own STA threads. Form1 opens the process's first argument as a
        // file, so more runner options (-method NAME) come in XUNIT_ARGS, not on the command line.
        static int Main()
        {
            string extra = Environment.GetEnvironmentVariable("XUNIT_ARGS") ?? string.Empty;
            string[] args = extra.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            string me = typeof(Host).Assembly.Location;
            string[] runner_args = new[] { me, "-parallel", "none", "-appdomains", "denied", "-noshadow", "-xml", Path.Combine(dir, "results.xml") };
            string[] all = new string[runner_args.Length + args.Length];
            runner_args.CopyTo(all, 0);
            args.CopyTo(all, runner_args.Length);
            return AppDomain.CurrentDomain.ExecuteAssembly(Path.Combine(dir, "xunit.console.exe"), all);
        }
    }
}
