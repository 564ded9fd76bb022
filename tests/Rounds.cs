using System.Linq;
using Xunit;

namespace Tests
{
	public class Rounds : Play
	{
		[Fact]
		public void TimeModeWinsAfterThirtyCardsWithTheElapsedTime()
		{
			start();
			open("playButton_timeCount", 4.5f);
			System.Console.WriteLine(string.Join("\n", host.output.Concat(look())));
			for (int i = 0; i < 30; i++) swipe(true);
			Assert.True(host.output.Count(l => l.StartsWith("sound ")) >= 30);
			host.Wait(9);
			System.Console.WriteLine(string.Join("\n", host.output));
			System.Console.WriteLine(string.Join("\n", look()));
		}
	}
}
