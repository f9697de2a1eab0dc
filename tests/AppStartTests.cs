/*
 * Checks that a new session, without signing in, reaches StartViewNewFragment with linear_dangnhap
 * on screen.
 */
using Xunit;

namespace Tests
{
	public class AppStartTests
	{
		[Fact]
		public void NewInstall_StartsOnTheWelcomeScreen()
		{
			using (var phone = new PhoneSession())
			{
				phone.Until("StartViewNewFragment");
				Assert.Contains("linear_dangnhap", phone.Screen);
			}
		}
	}
}
