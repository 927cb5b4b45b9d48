using System.Windows.Forms;
using Xunit;

namespace DemoCSSampleConversion.Tests
{
    public class LoginTests : ServiceTests
    {
        static readonly string[] ActionButtons = { "buttonTestConversion", "buttonConvertFiles", "buttonConvertAllFiles", "buttonConvertFolderAllThreaded", "buttonFilesToMerge" };

        public LoginTests(StandInService service) : base(service)
        {
        }

        [Fact]
        public void LoginEnablesTheActionButtons()
        {
            FormDriver.Run(form =>
            {
                service.LogIn(form);
                foreach (string name in ActionButtons)
                {
                    Assert.True(FormDriver.Get<Button>(form, name).Enabled, name);
                }
            });
        }

        [Fact]
        public void LoginIsRefusedWithoutGoodCredentialsOrService()
        {
            FormDriver.Run(form =>
            {
                FormDriver.Get<ComboBox>(form, "cboAPIUrls").Text = service.Url;
                FormDriver.Get<TextBox>(form, "txtLoginEmail").Text = StandInService.User;
                FormDriver.Get<TextBox>(form, "txtPassword").Text = "";
                // An empty password is refused by the form itself, before any request is made.
                Assert.Equal(new[] { "Please enter login and password" }, FormDriver.Click(form, "buttonLogin"));

                FormDriver.Get<TextBox>(form, "txtPassword").Text = "wrong";
                Assert.Equal(new[] { "Login failed" }, FormDriver.Click(form, "buttonLogin"));

                // With nothing listening on a free port the connection itself fails, and the
                // message box text carries the socket's refusal.
                FormDriver.Get<ComboBox>(form, "cboAPIUrls").Text = "http://127.0.0.1:" + StandInService.FreePort();
                Assert.Contains("refused", Assert.Single(FormDriver.Click(form, "buttonLogin")));
                foreach (string name in ActionButtons)
                {
                    Assert.False(FormDriver.Get<Button>(form, name).Enabled, name);
                }
            });
        }
    }
}
