// Stand-in for the Tortavik TLS tunable light source (monochromator) on its USB serial adapter.
// Run by socat on a pseudo-terminal linked as COM<n>, it speaks Tls10's line protocol on its
// standard input and output, one command and one reply per line:
//   WL?  -> wavelength (nm)       WL <nm>   -> OK, starts moving there
//   STOPPED? -> 1 or 0            HOME <nm> -> OK, sets the home (low limit switch) wavelength
//   INIT -> OK, starts homing     HOMED?    -> 1 once homed, else 0
//   anything else -> ERR <reason>
// It moves at a finite speed. Usage: Tls10Sim COM<n> <adapter name>; while it runs it registers
// that port and adapter name for the SetupDiWrap stand-in, in the working folder.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;

class Tls10Sim
{
	const double Speed = 500;	// nm/s

	static Stopwatch s_Clock = Stopwatch.StartNew();
	static double s_From, s_Target, s_Home, s_StartTime;
	static double s_HomedTime = double.MaxValue;

	static double Now
	{
		get { return s_Clock.Elapsed.TotalSeconds; }
	}

	static double Wavelength
	{
		get
		{
			double travelled = Speed * (Now - s_StartTime);
			if (travelled >= Math.Abs(s_Target - s_From))
				return s_Target;
			return s_From + Math.Sign(s_Target - s_From) * travelled;
		}
	}

	static void MoveTo(double target)
	{
		s_From = Wavelength;
		s_Target = target;
		s_StartTime = Now;
	}

	static string Reply(string command)
	{
		string[] words = command.Trim().Split(' ');
		double value = 0;
		if (words.Length == 2 && !double.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
			return "ERR bad number " + words[1];

		switch (words[0] + (words.Length == 2 ? " <nm>" : ""))
		{
			case "WL?":
				return Wavelength.ToString("R", CultureInfo.InvariantCulture);
			case "WL <nm>":
				MoveTo(value);
				return "OK";
			case "STOPPED?":
				return Wavelength == s_Target ? "1" : "0";
			case "HOME <nm>":
				s_Home = value;
				return "OK";
			case "INIT":
				MoveTo(s_Home);
				s_HomedTime = Now + Math.Abs(s_Home - s_From) / Speed;
				return "OK";
			case "HOMED?":
				return Now >= s_HomedTime ? "1" : "0";
			default:
				return "ERR unknown command " + command;
		}
	}

	static void Main(string[] args)
	{
		string registration = Environment.ProcessId + ".setupdi";
		File.WriteAllLines(registration + ".new", new[] { args[0], String.Join(" ", args, 1, args.Length - 1) });
		File.Move(registration + ".new", registration);

		// unregisters at the end of its input, and when socat (SIGTERM) or a terminal (SIGINT) ends it
		using (PosixSignalRegistration.Create(PosixSignal.SIGTERM, delegate { File.Delete(registration); }))
		using (PosixSignalRegistration.Create(PosixSignal.SIGINT, delegate { File.Delete(registration); }))
		{
			string command;
			while ((command = Console.ReadLine()) != null)
				Console.WriteLine(Reply(command));
			File.Delete(registration);
		}
	}
}
