/*
 * Runs cycrun's entry point in-process with given arguments and captures its console output. Shell
 * scripts started through -start are found by process name, then checked with -list or ended with
 * -stopbyname or -stopbyid.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Xunit;

public class ProcessControllerTests
{
	static string Run(params string[] args)
	{
		var output = new StringWriter();
		var old = Console.Out;
		Console.SetOut(output);
		// Main runs in this process, so redirecting Console.Out captures its output; finally
		// restores the writer even if Main throws.
		try { Assembly.Load("cycrun").EntryPoint.Invoke(null, new object[] { args }); }
		finally { Console.SetOut(old); }
		return output.ToString();
	}

	// Writes a sleeping shell script named name and starts it through -start.
	static Process Start(string name)
	{
		string path = Path.Combine(Directory.CreateTempSubdirectory().FullName, name);
		File.WriteAllText(path, "#!/bin/sh\nsleep 30\n");
		// Without execute permission the script cannot be started by its path.
		Process.Start("chmod", "+x " + path).WaitForExit();
		Run("-start", path);
		// Polls 50 times at 100 ms, about five seconds, for the process to appear.
		for (int i = 0; i < 50; i++)
		{
			var found = Process.GetProcessesByName(name);
			if (found.Length > 0) return found[0];
			System.Threading.Thread.Sleep(100);
		}
		throw new Exception(name + " did not start");
	}

	[Fact]
	public void ListWithoutNameShowsThisProcess()
	{
		// cycrun runs inside the test process, so its own PID is listed.
		Assert.Contains(" PID=" + Environment.ProcessId + " ", Run("-list"));
	}

	[Fact]
	public void StartRunsProgramAndListShowsIt()
	{
		var p = Start("cyc_list");
		try { Assert.Contains(" PID=" + p.Id + " PName=cyc_list ", Run("-list", "cyc_list")); }
		finally { p.Kill(); }
	}

	[Fact]
	public void StopByNameKills()
	{
		var p = Start("cyc_byname");
		string output = Run("-stopbyname", "cyc_byname");
		Assert.Contains(p.Id + ":cyc_byname will be kill...", output);
		Assert.Contains("killed!", output);
		Assert.True(p.WaitForExit(5000));
	}

	[Fact]
	public void StopByIdKills()
	{
		var p = Start("cyc_byid");
		string output = Run("-stopbyid", p.Id.ToString());
		Assert.Contains(p.Id + ":cyc_byid will be kill...", output);
		Assert.Contains("killed!", output);
		Assert.True(p.WaitForExit(5000));
	}

	[Fact]
	public void MistakesPrintHelp()
	{
		// A non-numeric id is quoted in the output alongside the help text.
		string output = Run("-stopbyid", "abc");
		Assert.Contains("'abc'", output);
		Assert.Contains("operations:", output);
		Assert.Contains("operations:", Run());
	}
}
