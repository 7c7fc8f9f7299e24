using Xunit;

namespace Evmetor.Android.Tests
{
	public class SignOnTests
	{
		[Fact]
		public void EmptyFieldsAreRefusedAndCleared ()
		{
			string screen = new Phone ().Run ("type user_name jsmith\nclick login\nscreen\n");
			Assert.Contains ("dialog 'Sign On Error'", screen);
			Assert.Contains ("username or password cannot be empty", screen);
			Assert.Contains ("user_name EditText ''", screen);
		}
	}
}
