/*
 * Checks that the form shows the stored Settings.Default values when it opens and writes them back
 * when it closes, and how the save path follows the input file and the HTML choice. These tests
 * need no service, so they sit outside the service collection and set the settings each one relies
 * on. Settings.Default is shared by all tests, which the assembly runs one at a time.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;
using Settings = DemoCSSampleConversion.Properties.Settings;

namespace DemoCSSampleConversion.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void LoadShowsTheStoredSettings()
        {
            Settings.Default.apiEmail = "user@example.com";
            Settings.Default.template = "Stored template";
            Settings.Default.returnHtml = true;
            Settings.Default.apiUrl = "http://127.0.0.1:1";
            // The values are set before the form is built, so the form shows them as soon as it
            // opens.
            FormDriver.Run(form =>
            {
                Assert.Equal("user@example.com", FormDriver.Get<TextBox>(form, "txtLoginEmail").Text);
                Assert.Equal("Stored template", FormDriver.Get<TextBox>(form, "textBoxTemplateName").Text);
                Assert.True(FormDriver.Get<CheckBox>(form, "checkBoxReturnHTML").Checked);
                Assert.Equal("http://127.0.0.1:1", FormDriver.Get<ComboBox>(form, "cboAPIUrls").Text);
            });
        }

        [Fact]
        public void ClosingSavesTheFieldsForTheNextStart()
        {
            Settings.Default.apiUrl = "http://127.0.0.1:2";
            FormDriver.Run(form =>
            {
                FormDriver.Get<TextBox>(form, "textBoxFilesFolder").Text = "/tmp/docs";
                FormDriver.Get<TextBox>(form, "textBoxPostBackUrl").Text = "http://127.0.0.1:3/back";
                FormDriver.Get<CheckBox>(form, "cbkReturnUrlToData").Checked = true;
                FormDriver.Get<TextBox>(form, "txtPassword").Text = "kept-secret";
                // An empty address at close does not replace the stored one: the second form shows
                // the earlier value.
                FormDriver.Get<ComboBox>(form, "cboAPIUrls").Text = "";
                form.Close();
            });
            // Reload rereads what Close saved. The password is not stored as its plain text, yet
            // the next form shows it again.
            Settings.Default.Reload();
            Assert.DoesNotContain("kept-secret", Settings.Default.apiPass);
            FormDriver.Run(form =>
            {
                Assert.Equal("/tmp/docs", FormDriver.Get<TextBox>(form, "textBoxFilesFolder").Text);
                Assert.Equal("http://127.0.0.1:3/back", FormDriver.Get<TextBox>(form, "textBoxPostBackUrl").Text);
                Assert.True(FormDriver.Get<CheckBox>(form, "cbkReturnUrlToData").Checked);
                Assert.Equal("kept-secret", FormDriver.Get<TextBox>(form, "txtPassword").Text);
                Assert.Equal("http://127.0.0.1:2", FormDriver.Get<ComboBox>(form, "cboAPIUrls").Text);
            });
        }

        [Fact]
        public void SelectedFileGetsASavePathThatReturnHtmlRederives()
        {
            Settings.Default.returnHtml = false;
            // CreateDirectory returns the folder whether or not it already exists, so a rerun
            // reuses it.
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "settings-tests")).FullName;
            File.WriteAllText(Path.Combine(folder, "report.docx"), "text");
            FormDriver.Run(form =>
            {
                TextBox docPath = FormDriver.Get<TextBox>(form, "textBoxDocFilePath");
                TextBox savePath = FormDriver.Get<TextBox>(form, "textBoxSaveFilePathAndName");
                CheckBox returnHtml = FormDriver.Get<CheckBox>(form, "checkBoxReturnHTML");
                docPath.Text = "";
                savePath.Text = "/tmp/typed.zip";
                returnHtml.Checked = true;
                // With no input file, toggling the HTML box leaves a typed save path as it is.
                Assert.Equal("/tmp/typed.zip", savePath.Text);

                returnHtml.Checked = false;
                FormDriver.ClickChoosing(form, "buttonSelectFile", folder, "report.docx");
                Assert.Equal(Path.Combine(folder, "report.docx"), docPath.Text);
                // Choosing report.docx sets the save path to report.zip beside it, and checking
                // the box changes it to report.html.
                Assert.Equal(Path.Combine(folder, "report.zip"), savePath.Text);
                returnHtml.Checked = true;
                Assert.Equal(Path.Combine(folder, "report.html"), savePath.Text);
            });
        }
    }
}
