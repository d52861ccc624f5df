using Android.Host;
using SolneNia.Droid.Activities;
using Xunit;

namespace SolneNia.Droid.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void NewPhoneOpensSocialLogin()
        {
            App.Start();
            App.Screen<Sociallogin>();
            Assert.Equal("Login without facebook", App.Text("txtLoginWithoutFb"));
        }

        [Fact]
        public void StoredUserOpensLanding()
        {
            App.StartAsAsha();
            App.Screen<LandingPageActivity>();
            Assert.Equal("u-asha", SolneNia.Droid.Classes.CustomDeclaration.LoggendInUser.id);
        }
    }
}
