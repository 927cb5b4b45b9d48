using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Forms;
using WebAPITestApp;
using Xunit;

namespace DemoCSSampleConversion.Tests
{
    public class ConvertTests : ServiceTests
    {
        public ConvertTests(StandInService service) : base(service)
        {
        }

        /// <summary>
        /// Writes the text to a file of that name in this test's own folder and returns the full
        /// path.
        /// </summary>
        string Input(string name, string text)
        {
            string path = Path.Combine(folder, name);
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// GetEntry gives null for a missing entry, so a wrong name fails the test with a
        /// NullReferenceException rather than an assertion message.
        /// </summary>
        static string Entry(ZipArchive zip, string name)
        {
            using (var reader = new StreamReader(zip.GetEntry(name).Open()))
            {
                return reader.ReadToEnd();
            }
        }

        void StartWithFile(MainFormWebAPI form, string input, bool returnHtml)
        {
            service.LogIn(form);
            FormDriver.Get<TextBox>(form, "textBoxTemplateName").Text = "My template";
            FormDriver.Get<TextBox>(form, "textBoxDocFilePath").Text = input;
            // Setting Checked to its current value raises no CheckedChanged, so the box is first
            // set to the opposite. This makes the form's handler run for the wanted value whatever
            // the settings loaded; SettingsTests shows that handler re-derives the save path.
            FormDriver.Get<CheckBox>(form, "checkBoxReturnHTML").Checked = !returnHtml;
            FormDriver.Get<CheckBox>(form, "checkBoxReturnHTML").Checked = returnHtml;
        }

        [Fact]
        public void ConvertFileWritesAZipOrThePage()
        {
            string input = Input("report.docx", "Quarter <one>");
            FormDriver.Run(form =>
            {
                StartWithFile(form, input, false);
                // With the box clear, the form saves a zip named after the input beside it
                // (report.docx gives report.zip), holding report.html.
                Assert.Equal(new[] { "File converted" }, FormDriver.Click(form, "buttonTestConversion"));
                using (ZipArchive zip = ZipFile.OpenRead(Path.Combine(folder, "report.zip")))
                {
                    Assert.Contains("Quarter &lt;one&gt;", Entry(zip, "report.html"));
                }

                FormDriver.Get<CheckBox>(form, "checkBoxReturnHTML").Checked = true;
                Assert.Equal(new[] { "File converted" }, FormDriver.Click(form, "buttonTestConversion"));
                string page = File.ReadAllText(Path.Combine(folder, "report.html"));
                Assert.Contains("<title>My template</title>", page);
                Assert.Contains("Quarter &lt;one&gt;", page);
            });
        }

        [Fact]
        public async Task ConvertFileWithPostBackUrlSavesNothingHere()
        {
            string input = Input("report.docx", "Posted back");
            // Nothing listens on this port until the HttpListener below starts, which must happen
            // before the click or the service's post back fails.
            string backUrl = "http://127.0.0.1:" + StandInService.FreePort() + "/back/";
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(backUrl);
                listener.Start();
                // Reads the posted zip, then closes the response so the service's PostAsync sees a
                // success status and the form reports success.
                Task<string> received = listener.GetContextAsync().ContinueWith(context =>
                {
                    using (ZipArchive zip = new ZipArchive(context.Result.Request.InputStream))
                    {
                        string page = Entry(zip, "report.html");
                        context.Result.Response.Close();
                        return page;
                    }
                });
                FormDriver.Run(form =>
                {
                    StartWithFile(form, input, false);
                    FormDriver.Get<TextBox>(form, "textBoxPostBackUrl").Text = backUrl;
                    Assert.Equal(new[] { "File converted" }, FormDriver.Click(form, "buttonTestConversion"));
                });
                Assert.Contains("Posted back", await received);
                Assert.False(File.Exists(Path.Combine(folder, "report.zip")));
            }
        }

        [Fact]
        public void ConvertFileChecksItsInputs()
        {
            string input = Input("report.docx", "text");
            FormDriver.Run(form =>
            {
                FormDriver.Get<TextBox>(form, "textBoxDocFilePath").Text = input;
                // Before login the conversion button is not enabled, so the handler is called
                // directly; the token check runs before any file check.
                Assert.Equal(new[] { "Invalid token, please login first" }, FormDriver.CallHandler(form, "buttonTestConversion_Click"));
                StartWithFile(form, Path.Combine(folder, "missing.docx"), false);
                Assert.Equal(new[] { "Input doc does not exist! Please select a doc first" }, FormDriver.Click(form, "buttonTestConversion"));
                FormDriver.Get<TextBox>(form, "textBoxDocFilePath").Text = input;
                // A template of only a space is refused like an empty one.
                FormDriver.Get<TextBox>(form, "textBoxTemplateName").Text = " ";
                Assert.Equal(new[] { "Invalid tempalte file name" }, FormDriver.Click(form, "buttonTestConversion"));
            });
        }

        /// <summary>
        /// Writes four inputs; the tests expect the .docx, .doc and .pdf ones to be converted and
        /// the .txt one to be left out.
        /// </summary>
        void StartWithFolder(MainFormWebAPI form, bool returnHtml)
        {
            Input("a.docx", "first");
            Input("b.doc", "second");
            Input("c.pdf", "third");
            Input("d.txt", "left out");
            StartWithFile(form, "", returnHtml);
            FormDriver.Get<TextBox>(form, "textBoxFilesFolder").Text = folder;
        }

        [Fact]
        public void ConvertFolderInSequenceWritesEachResultBesideItsInput()
        {
            FormDriver.Run(form =>
            {
                StartWithFolder(form, false);
                Assert.Equal(new[] { "Converted!" }, FormDriver.Click(form, "buttonConvertFiles"));
            });
            // Converted one by one, each input gets its own zip beside it: b.doc gives b.zip with
            // b.html inside.
            using (ZipArchive zip = ZipFile.OpenRead(Path.Combine(folder, "b.zip")))
            {
                Assert.Contains("second", Entry(zip, "b.html"));
            }
            Assert.True(File.Exists(Path.Combine(folder, "a.zip")) && File.Exists(Path.Combine(folder, "c.zip")));
            Assert.False(File.Exists(Path.Combine(folder, "d.zip")));
        }

        [Fact]
        public void ConvertFolderInOneRequestWritesOutputZip()
        {
            FormDriver.Run(form =>
            {
                StartWithFolder(form, true);
                Assert.Equal(new[] { "Converted!" }, FormDriver.Click(form, "buttonConvertAllFiles"));
            });
            using (ZipArchive zip = ZipFile.OpenRead(Path.Combine(folder, "output.zip")))
            {
                Assert.Equal(new[] { "a.html", "b.html", "c.html" }, zip.Entries.Select(entry => entry.FullName).OrderBy(name => name));
                Assert.Contains("third", Entry(zip, "c.html"));
            }
        }

        [Fact]
        public void ConvertFolderThreadedLogsEachFileAndReportsAfterAll()
        {
            FormDriver.Run(form =>
            {
                StartWithFolder(form, true);
                Assert.Equal(new[] { "Converted!" }, FormDriver.Click(form, "buttonConvertFolderAllThreaded"));
                // Each converted file adds one non-empty log line that starts with its output path
                // and " - ", three lines in all.
                string[] log = FormDriver.Get<TextBox>(form, "textBoxLog").Lines.Where(line => line.Length > 0).ToArray();
                Assert.Equal(3, log.Length);
                Assert.Contains(log, line => line.StartsWith(Path.Combine(folder, "b.html") + " - "));
            });
            Assert.Contains("first", File.ReadAllText(Path.Combine(folder, "a.html")));
            Assert.True(File.Exists(Path.Combine(folder, "b.html")) && File.Exists(Path.Combine(folder, "c.html")));
        }

        [Fact]
        public void ConvertFolderChecksItsInputs()
        {
            FormDriver.Run(form =>
            {
                FormDriver.Get<TextBox>(form, "textBoxFilesFolder").Text = folder;
                Assert.Equal(new[] { "Invalid token, please login first" }, FormDriver.CallHandler(form, "buttonConvertFiles_Click"));
                service.LogIn(form);
                FormDriver.Get<TextBox>(form, "textBoxTemplateName").Text = "My template";
                Assert.Equal(new[] { "Converted!" }, FormDriver.Click(form, "buttonConvertFolderAllThreaded"));
                Assert.Equal(new[] { "Conversion errors: No file was sent.; " }, FormDriver.Click(form, "buttonConvertAllFiles"));
                FormDriver.Get<TextBox>(form, "textBoxTemplateName").Text = "";
                Assert.Equal(new[] { "Invalid tempalte file name" }, FormDriver.Click(form, "buttonConvertFiles"));
                FormDriver.Get<TextBox>(form, "textBoxFilesFolder").Text = Path.Combine(folder, "missing");
                Assert.Equal(new[] { "Please select or enter docs folder first" }, FormDriver.Click(form, "buttonConvertFolderAllThreaded"));
            });
        }
    }
}
