using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace DemoCSSampleConversion.Tests
{
    public class MergeTests : ServiceTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets both inputs in its own
        /// fresh folder.
        /// </summary>
        public MergeTests(StandInService service) : base(service)
        {
            File.WriteAllText(Path.Combine(folder, "one.txt"), "first part\n");
            File.WriteAllText(Path.Combine(folder, "two.txt"), "second part\n");
        }

        [Fact]
        public void MergeWritesTheJoinedFileBesideTheFirstChosen()
        {
            FormDriver.Run(form =>
            {
                service.LogIn(form);
                FormDriver.ClickChoosing(form, "buttonFilesToMerge", folder, "one.txt", "two.txt");
                FormDriver.Get<RadioButton>(form, "radioButtonMergeToTXT").Checked = true;
                // The typed extension is dropped and the chosen format's extension is used, so
                // "Q1.final.docx" with TXT picked gives Q1.final.txt; only the part after the last
                // dot is replaced.
                FormDriver.Get<TextBox>(form, "textBoxMergeOutputFileNameNoExt").Text = "Q1.final.docx";
                // Opening the merged file afterwards is the desktop's part, which Mono cannot do.
                Record.Exception(() => FormDriver.Click(form, "buttonMergeFiles"));
                string merged = Path.Combine(folder, "Q1.final.txt");
                Assert.Equal("Merged file: " + merged, FormDriver.Get<TextBox>(form, "textBoxLog").Text);
                Assert.Equal("first part\nsecond part\n", File.ReadAllText(merged));

                FormDriver.Get<RadioButton>(form, "radioButtonMergeToPDF").Checked = true;
                // An empty name falls back to merged-documents plus the format's extension.
                FormDriver.Get<TextBox>(form, "textBoxMergeOutputFileNameNoExt").Text = "";
                Record.Exception(() => FormDriver.Click(form, "buttonMergeFiles"));
                Assert.Equal("Merged file: " + Path.Combine(folder, "merged-documents.pdf"), FormDriver.Get<TextBox>(form, "textBoxLog").Text);
                Assert.Equal(File.ReadAllBytes(merged), File.ReadAllBytes(Path.Combine(folder, "merged-documents.pdf")));
            });
        }

        [Fact]
        public async Task MergeWithPostBackUrlOpensNothingHere()
        {
            string backUrl = "http://127.0.0.1:" + StandInService.FreePort() + "/back/";
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(backUrl);
                listener.Start();
                Task<string> received = listener.GetContextAsync().ContinueWith(context =>
                {
                    using (var reader = new StreamReader(context.Result.Request.InputStream))
                    {
                        string merged = reader.ReadToEnd();
                        context.Result.Response.Close();
                        return merged;
                    }
                });
                FormDriver.Run(form =>
                {
                    service.LogIn(form);
                    FormDriver.ClickChoosing(form, "buttonFilesToMerge", folder, "one.txt", "two.txt");
                    FormDriver.Get<TextBox>(form, "textBoxPostBackUrl").Text = backUrl;
                    // On a post back the form shows no message box, and the assert after the run
                    // shows it writes no local merged file.
                    Assert.Empty(FormDriver.Click(form, "buttonMergeFiles"));
                });
                Assert.Equal("first part\nsecond part\n", await received);
                Assert.False(File.Exists(Path.Combine(folder, "merged-documents.docx")));
            }
        }

        [Fact]
        public void MergeShowsTheFormsAndTheServicesErrors()
        {
            FormDriver.Run(form =>
            {
                Assert.Equal(new[] { "Invalid token, please login first" }, FormDriver.CallHandler(form, "buttonMergeFiles_Click"));
                service.LogIn(form);
                FormDriver.ClickChoosing(form, "buttonFilesToMerge", folder, "one.txt", "two.txt");
                FormDriver.Get<TextBox>(form, "textBoxPostBackUrl").Text = "http://127.0.0.1:" + StandInService.FreePort() + "/back";
                Assert.StartsWith("Merge errors: Post back to", Assert.Single(FormDriver.Click(form, "buttonMergeFiles")));
            });
        }

        [Fact]
        public void ChoosingFilesToMergeNeedsTwo()
        {
            FormDriver.Run(form =>
            {
                service.LogIn(form);
                // A single file is refused with a message and the merge button stays disabled;
                // choosing two enables it and logs the count.
                Assert.Equal(new[] { "Please select at least two files to merge" },
                    FormDriver.ClickChoosing(form, "buttonFilesToMerge", folder, "one.txt"));
                Assert.False(FormDriver.Get<Button>(form, "buttonMergeFiles").Enabled);

                Assert.Empty(FormDriver.ClickChoosing(form, "buttonFilesToMerge", folder, "one.txt", "two.txt"));
                Assert.True(FormDriver.Get<Button>(form, "buttonMergeFiles").Enabled);
                Assert.StartsWith("Selected 2 to merge.", FormDriver.Get<TextBox>(form, "textBoxLog").Text);
            });
        }
    }
}
