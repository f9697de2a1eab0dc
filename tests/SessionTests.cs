using Xunit;

namespace Tests
{
	public class SessionTests
	{
		[Fact]
		public void SignIn_NewCustomer_EndsOnHome()
		{
			using (var phone = new PhoneSession())
			{
				phone.SignIn("0912000001");
				Assert.Contains("lstListService", phone.Screen);
			}
		}
	}
}
