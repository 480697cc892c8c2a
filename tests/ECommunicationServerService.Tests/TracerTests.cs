/*
 * Checks the server tracer's startup in a fresh temporary folder. The test seeds three empty logs:
 * a week-old one, a two-day-old one and one with a longer name. It then calls the static init
 * through reflection, writes a line, and expects that only the old log of that exact name is
 * deleted and that today's log holds the line.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace ECommunicationServerService.Tests
{
	/// <summary>J007-06: the daily server log of 007's Tracer (linked into the service).</summary>
	public class TracerTests
	{
		[Fact]
		public void J007_06_Init_WritesTodaysLog_AndDeletesWeekOldOnesOfItsName()
		{
			string dir = Path.Combine(Path.GetTempPath(), "tracer-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			string old = Path.Combine(dir, "cgmserver-2020-01-01.log");
			string recent = Path.Combine(dir, $"cgmserver-{DateTime.Today.AddDays(-2):yyyy-MM-dd}.log");
			// This file shares the "cgmserver" prefix but continues with "-ecommunication", so its
			// survival shows that cleanup matches the whole name, not just the start.
			string other = Path.Combine(dir, "cgmserver-ecommunication-2020-01-01.log");
			foreach (string f in new[] { old, recent, other }) File.WriteAllText(f, "");
			// Marked read-only, so the assert below also shows that the attribute does not stop
			// the old log being removed.
			File.SetAttributes(old, FileAttributes.ReadOnly);

			// The type is looked up by name in the service assembly. init takes the folder and the
			// log name and returns the listener it writes through.
			var tracer = typeof(Service).Assembly.GetType("valvivex.tools.Tracer");
			var listener = (TraceListener)tracer.GetMethod("init").Invoke(null, new object[] { dir, "cgmserver" });
			listener.WriteLine("hello");
			listener.Close();

			Assert.False(File.Exists(old));
			Assert.True(File.Exists(recent));
			Assert.True(File.Exists(other));
			Assert.Contains("hello", File.ReadAllText(Path.Combine(dir, $"cgmserver-{DateTime.Today:yyyy-MM-dd}.log")));
		}
	}
}
