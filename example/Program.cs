/*
 * Runs the host on stdin script lines, taking an optional prefs-file argument.
 */
using System;

public static class Program
{
	public static void Main(string[] args)
	{
		Host.Start(args.Length > 0 ? args[0] : "hiddendead.prefs");
		Host.Run(Console.In);
	}
}
