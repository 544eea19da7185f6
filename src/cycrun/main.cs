/*
 * Lists, starts or kills processes from the command line, using an operation in args[0] and a
 * process name, file path or id in args[1]. Each branch stores its outcome in result: 0 or a
 * started process id on success, and a negative code per operation on failure. Any negative
 * result, including no arguments or an unrecognized operation, prints the help text.
 */
using System;
using System.Diagnostics; //添加的引用

namespace stopftp
{
	class ProcessController
	{
		[STAThread]
		private static void showhelp()
		{
			Console.WriteLine("This is a program for control proccess by .NET tool.");
			Console.WriteLine("Run format: cycrun.exe %1 %2");
			Console.WriteLine("Ref: %1 = operation %2 = proccessname or filepath");
			Console.WriteLine("operations:");
			Console.WriteLine(" -list         Show proccess of %2");
			Console.WriteLine(" -start        Start proccess of %2");
			Console.WriteLine(" -stopbyname   Stop proccess name of %2");
			Console.WriteLine(" -stopbyid     Stop proccess id of %2");
		}
		static void Main(string[] args)
		{
		string cmd_op;
		string cmd_name;
		// Stays -1 when no branch matches, so the help text is shown.
		int result = -1;
		Process[] prcs;
		if (args.Length>=2)
		{
		 cmd_op = args[0];
		 cmd_name = args[1];
         //查看进程
         if (cmd_op == "-list"){
		 try
		 {
		  prcs = Process.GetProcessesByName(cmd_name);
		  foreach (Process p in prcs){
			Console.WriteLine(" PID=" + p.Id + " PName=" + p.ProcessName + " StartTime=" + p.StartTime + " CPUTime=" + p.TotalProcessorTime);
		  }
		  result = 0;
		 }
		 catch (SystemException e)
		 {
			// This handler comes first, so exceptions derived from SystemException give -11 and
			// only others reach -12.
			Console.WriteLine(e.Message);
			result = -11;
		 }
		 catch(Exception e)
		 {
			Console.WriteLine(e.Message);
			result = -12;
		 }
		}

	   //启动程序
	   if (cmd_op == "-start")
	   {
         try
		 {
		  Process myProcess = new Process();
		  ProcessStartInfo myProcessStartInfo = new ProcessStartInfo();
		  myProcessStartInfo.FileName = cmd_name;
		  myProcessStartInfo.Arguments = "";
		  // With shell execution off, the file name must be something that can run directly, not a
		  // document opened by its file association.
		  myProcessStartInfo.UseShellExecute = false;
		  myProcessStartInfo.CreateNoWindow = false;
		  myProcess.StartInfo = myProcessStartInfo;
		  myProcess.Start();
		  // A process id is non-negative, so a successful start skips the help text.
		  result = myProcess.Id;
		 }
		 catch (SystemException e)
		 {
			Console.WriteLine(e.Message);
			result = -21;
		 }
		 catch(Exception e)
		 {
			Console.WriteLine(e.Message);
			result = -22;
		 }
	   }

	   //按名称关闭进程
	   if (cmd_op == "-stopbyname")
	   {
		  prcs = Process.GetProcessesByName(cmd_name);
		  foreach (Process p in prcs){
		 // The try sits inside the loop so that one failed kill doesn't stop the rest. result
		 // keeps the last process's outcome, and stays -1 if no process matched.
		 try
		 {
		  Console.WriteLine(p.Id + ":" + p.ProcessName + " will be kill...");
		  p.Kill();
		  result = 0;
		  Console.WriteLine("killed!");
		 }
		 catch (SystemException e)
		 {
			Console.WriteLine(e.Message);
			result = -31;
		 }
		 catch(Exception e)
		 {
			Console.WriteLine(e.Message);
			result = -32;
		 }
		  }
	   }
		 
	   //按 ID 关闭进程
	   if (cmd_op == "-stopbyid")
	   {
		  try
		  {
			 // A non-numeric argument makes int.Parse throw, giving -41.
			 Process p = Process.GetProcessById(int.Parse(cmd_name));
			 Console.WriteLine(p.Id + ":" + p.ProcessName + " will be kill...");
			 p.Kill();
			 result = 0;
			 Console.WriteLine("killed!");
		  }
		  catch (SystemException e)
		  {
			 Console.WriteLine(e.Message);
			 result = -41;
		  }
		  catch(Exception e)
		  {
			 Console.WriteLine(e.Message);
			 result = -42;
		  }
	   }

	  }
	  
	  if (args.Length==1)
	  {
	   cmd_op = args[0];
       //查看进程
       if (cmd_op == "-list"){
		  prcs = Process.GetProcesses();
		  foreach (Process p in prcs){
		   // The per-process try lets the listing go on when one process's details can't be read;
		   // result is still 0.
		   try
		   {
			Console.WriteLine(" PID=" + p.Id + " PName=" + p.ProcessName + " StartTime=" + p.StartTime + " CPUTime=" + p.TotalProcessorTime);
		   }
		   catch (SystemException e)
		   {
			Console.WriteLine(e.Message);
		   }
		  }
		  result = 0;
	  }

	}

	if (result < 0) showhelp();
		}//end main
	}//end class
}//end namespace
