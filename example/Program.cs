/*
 * Passes each console line to a GameHost until input ends or Run returns false.
 */
using System;

public static class Program
{
	public static void Main(string[] pArgs)
	{
		GameHost host = new GameHost(pArgs.Length > 0 ? pArgs[0] : "SceneBoot");
		string line;
		while ((line = Console.ReadLine()) != null && host.Run(line))
		{
		}
	}
}
