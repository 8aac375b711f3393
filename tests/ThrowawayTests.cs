/*
 * Runs the FullCyclePRNGThrowaway program's entry point with console output captured, one integer
 * per line. It then checks that the 30 numbers are levels 1 to 24 once each, followed by the first
 * six again.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

public class ThrowawayTests
{
	[Fact]
	public void FullCycleDrawsEachLevelOnceBeforeRepeating()
	{
		var output = new StringWriter();
		var console = Console.Out;
		Console.SetOut(output);
		try { Assembly.Load("FullCyclePRNGThrowaway").EntryPoint.Invoke(null, new object[] { new string[0] }); }
		finally { Console.SetOut(console); }
		var values = output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
		Assert.Equal(30, values.Count);
		Assert.Equal(Enumerable.Range(1, 24), values.Take(24).OrderBy(v => v));
		Assert.Equal(values.Take(6), values.Skip(24));
	}
}
