// Stand-in for the UnbiasedTime asset: Now() is the system clock.
using System;

public class UnbiasedTime
{
	public static readonly UnbiasedTime Instance = new UnbiasedTime();
	public DateTime Now() { return DateTime.Now; }
}
