/*
 * Drives a desktop test client for a document conversion web API. The user logs in to get a bearer
 * token, then converts one file, or a folder's files one request at a time, all in one request, or
 * on pool threads, and can merge several selected files. Login stores the token and the chosen
 * base URL in fields that every later request reads, and it enables the action buttons, so login
 * has to come first. PostFileAndConvert and PostFilesAndMerge build multipart requests from the
 * form's checkboxes and post-back box. They save the returned bytes or open a returned URL, and
 * turn connection failures into a 500 response so callers handle one shape of error. Form fields
 * are loaded from user settings on Load and written back on closing.
 */
using System.Windows.Forms;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace WebAPITestApp
{
    public partial class MainFormWebAPI : Form
    {
        /// <summary>
        /// Base address for every request. Login replaces it with the combo box text, so later
        /// calls go to the URL chosen when logging in, not whatever the box shows now.
        /// </summary>
        private string API_URL = "https://api.docsvc.example";
        /// <summary>
        /// Null until a login succeeds. Each action handler checks it before building a request,
        /// and both Post methods read AccessToken from it without checking again.
        /// </summary>
        private TokenResponseModel token;
        /// <summary>
        /// Count of work items still running in the threaded folder conversion. It is set before
        /// any item is queued and decremented once per item; the item that brings it to zero
        /// signals the event.
        /// </summary>
        private int _numberOfFilesToConvert;
        /// <summary>
        /// Released when the threaded conversion's last item ends. A new unsignalled event replaces
        /// it at the start of each run, so a signal left over from an earlier run cannot release
        /// the wait.
        /// </summary>
        private ManualResetEvent _conversionDoneEvent = new ManualResetEvent(false);
        /// <summary>
        /// Paths picked in the merge dialog. The merged output is written into the folder of the
        /// first one.
        /// </summary>
        private string[] _filesToMerge;

        public MainFormWebAPI()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the save path with the chosen file's folder and base name plus .html when Return
        /// HTML is ticked, otherwise .zip. For example, memo.docx gives memo.zip in the same
        /// folder.
        /// </summary>
        private void buttonSelectFile_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                textBoxDocFilePath.Text = openFileDialog.FileName;
                string ext = ".zip";
                if (checkBoxReturnHTML.Checked)
                {
                    ext = ".html";
                }
                textBoxSaveFilePathAndName.Text = Path.GetDirectoryName(textBoxDocFilePath.Text) + Path.DirectorySeparatorChar.ToString() + Path.GetFileNameWithoutExtension(textBoxDocFilePath.Text) + ext;
            }
        }

        /// <summary>
        /// Converts the single selected file to the save path shown. It first checks that the file
        /// exists, that a template name is entered and that a token is held, in that order; each
        /// failure shows a message and sends nothing.
        /// </summary>
        private void buttonTestConversion_Click(object sender, EventArgs e)
        {
            if (textBoxDocFilePath.Text.Length > 0 && File.Exists(textBoxDocFilePath.Text))
            {
                if (textBoxTemplateName.Text.Trim().Length == 0)
                {
                    MessageBox.Show(@"Invalid tempalte file name");
                    return;
                }

                if (token == null)
                {
                    MessageBox.Show(@"Invalid token, please login first");
                    return;
                }

                Cursor.Current = Cursors.WaitCursor;

                // PostFileAndConvert takes a list of paths, so the one file is wrapped in a
                // one-item list.
                ArrayList inputFileArray = new ArrayList();
                inputFileArray.Add(textBoxDocFilePath.Text);
                try
                {
                    // Runs synchronously on the UI thread, so the form does not respond until the
                    // request ends or hits the client's ten-minute timeout.
                    HttpResponseMessage response = PostFileAndConvert(inputFileArray, textBoxSaveFilePathAndName.Text, textBoxTemplateName.Text);
                    if (response != null && response.IsSuccessStatusCode)
                    {
                        MessageBox.Show(@"File converted");
                    }
                    else
                    {
                        // Failed HTTP statuses and connection-level failures both arrive here. A
                        // connection-level failure comes as the 500 response PostFileAndConvert
                        // builds, with the exception text as its body.
                        MessageBox.Show(@"File not converted, errors: " + response.Content.ReadAsStringAsync().Result);
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions that PostFileAndConvert does not catch end up here, such as a
                    // failure reading the input file or writing the output.
                    MessageBox.Show(ex.ToString());
                }
                // Restores the cursor on both the success and the exception paths, because neither
                // returns early.
                Cursor.Current = Cursors.Default;
            }
            else
            {
                MessageBox.Show(@"Input doc does not exist! Please select a doc first");
            }
        }

        /// <summary>
        /// Posts the given files with the form's options to the convert endpoint. On success
        /// without a post-back URL, it saves the returned bytes to outputSaveFileName or opens the
        /// returned URL. The HTTP response is returned as it is, failures included. Only an
        /// AggregateException from the blocking waits is caught and turned into a 500 response;
        /// other exceptions pass to the caller.
        /// </summary>
        private HttpResponseMessage PostFileAndConvert(ArrayList inputDocFileNames, string outputSaveFileName, string templateName)
        {
            using (HttpClient client = new HttpClient())
            {
                try
                {
                    // A new client is made for each call. The ten-minute timeout bounds each
                    // request, and a timeout surfaces as an AggregateException from .Result below.
                    client.Timeout = TimeSpan.FromMinutes(10);
                    client.BaseAddress = new Uri(API_URL);
                    client.DefaultRequestHeaders.Accept.Clear();
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    // Needs a non-null token; every caller checks for one before calling.
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token.AccessToken);

                    // Each file is read whole into memory and added as an attachment part whose
                    // Content-Disposition carries only its file name, with no directory.
                    MultipartFormDataContent form = new MultipartFormDataContent();
                    foreach (string fileName in inputDocFileNames)
                    {
                        var fileContent = new ByteArrayContent(File.ReadAllBytes(fileName));
                        fileContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment") { FileName = System.IO.Path.GetFileName(fileName) };
                        form.Add(fileContent);
                    }
                    // The template name is sent untrimmed, while the callers' emptiness check uses
                    // the trimmed text.
                    form.Add(new StringContent(templateName), "template");
                    if (checkBoxReturnHTML.Checked)
                    {
                        // Sent only when ticked; an unticked box means no returnHtml field at all,
                        // not a false value.
                        form.Add(new StringContent("true"), "returnHtml");
                    }
                    // The checkbox works inverted here. Unticked asks for the converted data in
                    // the body (returnData=true); ticked omits the field, so the response body is
                    // read as a URL below.
                    if (cbkReturnUrlToData.Checked == false)
                    {
                        form.Add(new StringContent("true"), "returnData");
                    }
                    // A post-back URL is sent trimmed, and when present it stops the result from
                    // being saved or opened below.
                    if (textBoxPostBackUrl.Text.Trim().Length > 0)
                    {
                        form.Add(new StringContent(textBoxPostBackUrl.Text.Trim()), "backUrl");
                    }
                    // The relative path is resolved against BaseAddress. .Result blocks this
                    // thread and wraps any failure in an AggregateException.
                    HttpResponseMessage response = client.PostAsync("api/converter/convertdoc", form).Result;
                    // Only a success without a post-back URL is acted on. Either the body
                    // overwrites any existing file at outputSaveFileName, or its text is passed to
                    // OpenReturnedUrl.
                    if (response.IsSuccessStatusCode)
                    {
                        if (textBoxPostBackUrl.Text.Trim().Length == 0)
                        {
                            if (cbkReturnUrlToData.Checked == false)
                            {
                                Byte[] responseByteArray = response.Content.ReadAsByteArrayAsync().Result;
                                File.WriteAllBytes(outputSaveFileName, responseByteArray);
                            }
                            else
                            {
                                OpenReturnedUrl(response.Content.ReadAsStringAsync().Result);
                            }
                        }                        
                    }
                    // PostAsync buffers the body by default, so callers can still read Content
                    // after the using block disposes the client.
                    return response;
                }
                catch (AggregateException ex)
                {
                    // Takes the first inner exception and, if it has its own inner exception, goes
                    // one level deeper, so the message shows the underlying cause rather than the
                    // wrapper.
                    Exception originalError = null;
                    if (ex.InnerExceptions != null
                        && ex.InnerExceptions.Any())
                    {
                        originalError = ex.InnerExceptions.First();
                        if (originalError.InnerException != null)
                        {
                            originalError = originalError.InnerException;
                        }
                    }

                    // Use a generic internal server error when the request is unsuccessful at a Connection level.
                    return new HttpResponseMessage(HttpStatusCode.InternalServerError)
                    {
                        Content = new StringContent(originalError != null
                            ? originalError.ToString()
                            : "Encountered an AggreggateException without any inner exceptions")
                    };
                }
            }
        }

        /// <summary>
        /// Posts the email and password as a password-grant token request to the URL in the combo
        /// box. On success it stores the token and enables the conversion and merge-selection
        /// buttons. On a failed status it shows a message and leaves any earlier token in place.
        /// </summary>
        private void buttonLogin_Click(object sender, EventArgs e)
        {
            if (txtLoginEmail.Text.Length > 0 && txtPassword.Text.Length > 0)
            {
                Cursor.Current = Cursors.WaitCursor;

                using (var client = new HttpClient())
                {
                    // This also changes API_URL for all later requests; new Uri needs an absolute
                    // URL here.
                    API_URL = cboAPIUrls.Text;
                    client.BaseAddress = new Uri(API_URL);
                    client.DefaultRequestHeaders.Accept.Clear();

                    // Each value is escaped so that characters such as & or = stay inside their
                    // field; a password a&b is sent as a%26b.
                    HttpContent content = new StringContent("grant_type=password&username=" + Uri.EscapeDataString(txtLoginEmail.Text) + "&password=" + Uri.EscapeDataString(txtPassword.Text), Encoding.UTF8, "application/x-www-form-urlencoded");

                    try
                    {
                        // The leading slash makes the path resolve from the host root of the base
                        // address.
                        HttpResponseMessage response = client.PostAsync("/Token", content).Result;
                        if (response.IsSuccessStatusCode)
                        {
                            string resultJson;
                            using (var result = response.Content.ReadAsStreamAsync().Result)
                            {
                                resultJson = new StreamReader(result).ReadToEnd();
                            }
                            
                            // Of the token's fields, only AccessToken is read by the request
                            // methods.
                            token = JsonConvert.DeserializeObject<TokenResponseModel>(resultJson);
                            buttonConvertFiles.Enabled = true;
                            buttonTestConversion.Enabled = true;
                            buttonConvertAllFiles.Enabled = true;
                            buttonConvertFolderAllThreaded.Enabled = true;
                            // The Merge button stays disabled until at least two files are
                            // selected.
                            buttonFilesToMerge.Enabled = true;
                        }
                        else
                        {
                            MessageBox.Show(@"Login failed");
                        }
                    }
                    catch (AggregateException ex)
                    {
                        Exception originalError = null;
                        if (ex.InnerExceptions != null
                            && ex.InnerExceptions.Any())
                        {
                            originalError = ex.InnerExceptions.First();
                            if (originalError.InnerException != null)
                            {
                                originalError = originalError.InnerException;
                            }
                        }
                        MessageBox.Show(originalError != null
                            ? originalError.ToString()
                            : "Encountered an AggreggateException without any inner exceptions");
                    }
                }
                // Reached after both a success and a caught failure, because neither returns
                // early.
                Cursor.Current = Cursors.Default;
            }
            else
            {
                MessageBox.Show(@"Please enter login and password");
            }
        }

        /// <summary>
        /// Opens the text in its default handler only when it trims to an absolute http or https
        /// URL. Null, relative or other-scheme text is ignored without a message, and surrounding
        /// spaces are removed before the check.
        /// </summary>
        private static void OpenReturnedUrl(string url)
        {
            Uri uri;
            if (url != null
                && Uri.TryCreate(url.Trim(), UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                System.Diagnostics.Process.Start(uri.AbsoluteUri);
            }
        }

        // JSON Model
        private class TokenResponseModel
        {
            /// <summary>
            /// Maps the token endpoint's JSON names onto properties, including the dotted .issued
            /// and .expires keys; the two dates stay strings.
            /// </summary>
            [JsonProperty("access_token")]
            public string AccessToken { get; set; }
            [JsonProperty("token_type")]
            public string TokenType { get; set; }
            [JsonProperty("expires_in")]
            public int ExpiresIn { get; set; }
            [JsonProperty("userName")]
            public string Username { get; set; }
            [JsonProperty(".issued")]
            public string IssuedAt { get; set; }
            [JsonProperty(".expires")]
            public string ExpiresAt { get; set; }
        }

        /// <summary>
        /// Keeps the save path's extension in step with the Return HTML box, using the same
        /// folder-plus-base-name formula as file selection. It also fires from Load when a saved
        /// returnHtml of true ticks the box, which replaces the save path loaded just before with
        /// one built from the doc path.
        /// </summary>
        private void checkBoxReturnHTML_CheckedChanged(object sender, EventArgs e)
        {
            if (textBoxDocFilePath.Text.Length > 0)
            {
                string ext = ".zip";
                if (checkBoxReturnHTML.Checked)
                {
                    ext = ".html";
                }
                textBoxSaveFilePathAndName.Text = Path.GetDirectoryName(textBoxDocFilePath.Text) + Path.DirectorySeparatorChar.ToString() + Path.GetFileNameWithoutExtension(textBoxDocFilePath.Text) + ext;
            }
        }

        /// <summary>
        /// Opens the folder browser at the typed folder when that folder exists; cancelling leaves
        /// the text unchanged.
        /// </summary>
        private void buttonSelectFolder_Click(object sender, EventArgs e)
        {
            if (Directory.Exists(textBoxFilesFolder.Text))
            {
                folderBrowserDialog.SelectedPath = textBoxFilesFolder.Text;
            }
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                textBoxFilesFolder.Text = folderBrowserDialog.SelectedPath;
            }
        }

        /// <summary>
        /// Converts each .doc* and .pdf file in the folder with one request per file, in order, and
        /// writes each result beside its input. Failures are collected and shown together at the
        /// end instead of stopping the loop.
        /// </summary>
        private void buttonConvertFiles_Click(object sender, EventArgs e)
        {
            if (textBoxFilesFolder.Text.Length > 0 && Directory.Exists(textBoxFilesFolder.Text))
            {
                if (textBoxTemplateName.Text.Trim().Length == 0)
                {
                    MessageBox.Show(@"Invalid tempalte file name");
                    return;
                }

                if (token == null)
                {
                    MessageBox.Show(@"Invalid token, please login first");
                    return;
                }

                Cursor.Current = Cursors.WaitCursor;
                // Searches the top directory only; *.doc* also matches .docx. Word files are
                // handled first, then PDFs.
                string[] files = Directory.GetFiles(textBoxFilesFolder.Text, "*.doc*");
                string[] pdfFiles = System.IO.Directory.GetFiles(textBoxFilesFolder.Text, "*.pdf");
                ArrayList filesArray = new ArrayList();
                foreach (string filename in files)
                {
                    filesArray.Add(filename);
                }
                foreach (string filename in pdfFiles)
                {
                    filesArray.Add(filename);
                }
                string errors = "";
                // One extension is used for the whole run, read once from the Return HTML box.
                string ext = ".zip";
                if (checkBoxReturnHTML.Checked)
                {
                    ext = ".html";
                }
                foreach (string filenameStr in filesArray)
                {
                    // The output sits beside the input with the new extension. So report.docx and
                    // report.pdf both map to report.zip, and the PDF, which is processed later,
                    // leaves its result there.
                    string saveDocFileName = Path.GetDirectoryName(filenameStr) + Path.DirectorySeparatorChar.ToString() + Path.GetFileNameWithoutExtension(filenameStr) + ext;
                    ArrayList singleFileArray = new ArrayList();
                    singleFileArray.Add(filenameStr);
                    try
                    {
                        HttpResponseMessage response = PostFileAndConvert(singleFileArray, saveDocFileName, textBoxTemplateName.Text);
                        if (response != null)
                        {
                            if (!response.IsSuccessStatusCode)
                            {
                                // The body of a failed or connection-level response is appended as
                                // the error text.
                                errors += response.Content.ReadAsStringAsync().Result + "; ";
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        errors += exc.Message + "; ";
                    }
                }
                Cursor.Current = Cursors.Default;
                // An empty folder sends nothing and reports success.
                if (errors != "")
                {
                    MessageBox.Show(@"Conversion errors: " + errors);
                }
                else
                {
                    MessageBox.Show(@"Converted!");
                }
            }
            else
            {
                MessageBox.Show(@"Please select or enter docs folder first");
            }
        }

        /// <summary>
        /// Restores every field from the user settings saved on closing.
        /// </summary>
        private void MainFormWebAPI_Load(object sender, EventArgs e)
        {
            txtLoginEmail.Text = DemoCSSampleConversion.Properties.Settings.Default.apiEmail;
            // The password is stored encrypted for this user (see FormClosing). A stored value that
            // does not decrypt, such as the empty default, leaves the box empty.
            try
            {
                txtPassword.Text = Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(DemoCSSampleConversion.Properties.Settings.Default.apiPass), null, DataProtectionScope.CurrentUser));
            }
            catch (Exception ex) when (ex is FormatException || ex is CryptographicException)
            {
            }
            textBoxDocFilePath.Text = DemoCSSampleConversion.Properties.Settings.Default.inputFile;
            textBoxSaveFilePathAndName.Text = DemoCSSampleConversion.Properties.Settings.Default.fileSavePath;
            textBoxFilesFolder.Text = DemoCSSampleConversion.Properties.Settings.Default.inputFolder;
            textBoxTemplateName.Text = DemoCSSampleConversion.Properties.Settings.Default.template;
            cbkReturnUrlToData.Checked = DemoCSSampleConversion.Properties.Settings.Default.returnUrl;
            checkBoxReturnHTML.Checked = DemoCSSampleConversion.Properties.Settings.Default.returnHtml;
            textBoxPostBackUrl.Text = DemoCSSampleConversion.Properties.Settings.Default.postBackUrl;
            // An empty saved URL leaves the combo box as designed instead of blanking it.
            if (DemoCSSampleConversion.Properties.Settings.Default.apiUrl.Length > 0)
            {
                cboAPIUrls.Text = DemoCSSampleConversion.Properties.Settings.Default.apiUrl;
            }
        }

        /// <summary>
        /// Copies the fields back into the settings. The password is stored as Base64 of its
        /// ProtectedData output for the current user, which is the form Load decodes.
        /// </summary>
        private void MainFormWebAPI_FormClosing(object sender, FormClosingEventArgs e)
        {
            DemoCSSampleConversion.Properties.Settings.Default.apiEmail = txtLoginEmail.Text;
            DemoCSSampleConversion.Properties.Settings.Default.apiPass = Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(txtPassword.Text), null, DataProtectionScope.CurrentUser));
            DemoCSSampleConversion.Properties.Settings.Default.inputFile = textBoxDocFilePath.Text;
            DemoCSSampleConversion.Properties.Settings.Default.fileSavePath = textBoxSaveFilePathAndName.Text;
            DemoCSSampleConversion.Properties.Settings.Default.inputFolder = textBoxFilesFolder.Text;
            DemoCSSampleConversion.Properties.Settings.Default.template = textBoxTemplateName.Text;
            DemoCSSampleConversion.Properties.Settings.Default.returnUrl = cbkReturnUrlToData.Checked;
            DemoCSSampleConversion.Properties.Settings.Default.returnHtml = checkBoxReturnHTML.Checked;
            DemoCSSampleConversion.Properties.Settings.Default.postBackUrl = textBoxPostBackUrl.Text;
            // An empty combo box keeps the URL saved earlier.
            if (cboAPIUrls.Text.Length > 0)
            {
                DemoCSSampleConversion.Properties.Settings.Default.apiUrl = cboAPIUrls.Text;
            }
            // Save writes the user-scoped settings, the password encrypted for this user, so they
            // are loaded again on the next start.
            DemoCSSampleConversion.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Sends every .doc* and .pdf file of the folder in a single request and saves the one
        /// response as output.zip in that folder, whatever the Return HTML box says. A failure is
        /// reported once for the whole batch.
        /// </summary>
        private void buttonConvertAllFiles_Click(object sender, EventArgs e)
        {
            if (textBoxFilesFolder.Text.Length > 0 && Directory.Exists(textBoxFilesFolder.Text))
            {
                if (textBoxTemplateName.Text.Trim().Length == 0)
                {
                    MessageBox.Show(@"Invalid tempalte file name");
                    return;
                }

                if (token == null)
                {
                    MessageBox.Show(@"Invalid token, please login first");
                    return;
                }

                Cursor.Current = Cursors.WaitCursor;
                string[] files = Directory.GetFiles(textBoxFilesFolder.Text, "*.doc*");
                string[] pdfFiles = System.IO.Directory.GetFiles(textBoxFilesFolder.Text, "*.pdf");
                ArrayList filesArray = new ArrayList();
                foreach (string filename in files)
                {
                    filesArray.Add(filename);
                }
                foreach (string filename in pdfFiles)
                {
                    filesArray.Add(filename);
                }
                string errors = "";
                // The name is fixed, so each run replaces the previous output.zip.
                string outputZipFileName = textBoxFilesFolder.Text + Path.DirectorySeparatorChar.ToString() + "output.zip";
                try
                {
                    HttpResponseMessage response = PostFileAndConvert(filesArray, outputZipFileName, textBoxTemplateName.Text);
                    if (response != null)
                    {
                        if (!response.IsSuccessStatusCode)
                        {
                            errors += response.Content.ReadAsStringAsync().Result + "; ";
                        }
                    }
                }
                catch (Exception exc)
                {
                    errors += exc.Message + "; ";
                }
                Cursor.Current = Cursors.Default;
                if (errors != "")
                {
                    MessageBox.Show(@"Conversion errors: " + errors);
                }
                else
                {
                    MessageBox.Show(@"Converted!");
                }
            }
            else
            {
                MessageBox.Show(@"Please select or enter docs folder first");
            }
        }

        /// <summary>
        /// Queues one pool work item per file, each making its own request, then blocks until all
        /// have ended and reports the collected errors. Results are written beside the inputs, as
        /// in the sequential version.
        /// </summary>
        private void buttonConvertFolderAllThreaded_Click(object sender, EventArgs e)
        {
            if (textBoxFilesFolder.Text.Length > 0 && Directory.Exists(textBoxFilesFolder.Text))
            {
                if (textBoxTemplateName.Text.Trim().Length == 0)
                {
                    MessageBox.Show(@"Invalid tempalte file name");
                    return;
                }

                if (token == null)
                {
                    MessageBox.Show(@"Invalid token, please login first");
                    return;
                }

                Cursor.Current = Cursors.WaitCursor;
                string[] files = Directory.GetFiles(textBoxFilesFolder.Text, "*.doc*");
                string[] pdfFiles = System.IO.Directory.GetFiles(textBoxFilesFolder.Text, "*.pdf");
                ArrayList filesArray = new ArrayList();
                foreach (string filename in files)
                {
                    filesArray.Add(filename);
                }
                foreach (string filename in pdfFiles)
                {
                    filesArray.Add(filename);
                }
                string errors = "";
                // The counter and event are set before any item is queued. An item that finished
                // before the count was set could otherwise decrement below zero and never signal.
                _numberOfFilesToConvert = filesArray.Count;
                _conversionDoneEvent = new ManualResetEvent(false);
                if (_numberOfFilesToConvert == 0)
                {
                    // With no files, no item will ever signal, so the event is set here to keep
                    // WaitOne below from blocking forever.
                    _conversionDoneEvent.Set();
                }

                string ext = ".zip";
                if (checkBoxReturnHTML.Checked)
                {
                    ext = ".html";
                }

                textBoxLog.Text = "";
                // The work items run on pool threads while this thread waits below: the template is
                // read here, each log line is posted to this thread (it shows once this thread takes
                // messages again), and errors is appended under a lock.
                string templateName = textBoxTemplateName.Text;
                object errorsLock = new object();

                for (int i = 0; i < filesArray.Count; i++)
                {
                    // These are declared inside the loop so that each closure captures its own
                    // file list and output name rather than the last iteration's.
                    ArrayList singleFileArray = new ArrayList();
                    string filenameStr = filesArray[i].ToString();
                    singleFileArray.Add(filenameStr);
                    string saveDocFileName = Path.GetDirectoryName(filenameStr) + Path.DirectorySeparatorChar.ToString() + Path.GetFileNameWithoutExtension(filenameStr) + ext;
                    // The state argument i is passed but the lambda ignores it.
                    System.Threading.ThreadPool.QueueUserWorkItem(_ =>
                    {
                        try
                        {
                            HttpResponseMessage response = PostFileAndConvert(singleFileArray, saveDocFileName, templateName);
                            // A log line naming the output and finish time is added for each
                            // request that returned a response, whether it succeeded or failed.
                            string logLine = saveDocFileName + " - " + DateTime.Now.ToString() + Environment.NewLine;
                            textBoxLog.BeginInvoke((MethodInvoker)(() => textBoxLog.Text += logLine));
                            if (response != null)
                            {
                                if (!response.IsSuccessStatusCode)
                                {
                                    string res = response.Content.ReadAsStringAsync().Result;
                                    lock (errorsLock)
                                    {
                                        errors += res + "; ";
                                    }
                                }
                            }
                        }
                        catch (Exception exc)
                        {
                            lock (errorsLock)
                            {
                                errors += exc.Message + "; ";
                            }
                        }
                        finally
                        {
                            // Signal the main thread when last call done
                            if (Interlocked.Decrement(ref _numberOfFilesToConvert) == 0)
                            {
                                _conversionDoneEvent.Set();
                            }
                        }
                    }, i);
                }

                // Blocks the UI thread until the last item signals; the items run concurrently, as
                // far as the thread pool allows.
                _conversionDoneEvent.WaitOne();
                
                Cursor.Current = Cursors.Default;
                // errors is read only after the wait, when every item has finished appending to
                // it.
                if (errors != "")
                {
                    MessageBox.Show(@"Conversion errors: " + errors);
                }
                else
                {
                    MessageBox.Show(@"Converted!");
                }
            }
            else
            {
                MessageBox.Show(@"Please select or enter docs folder first");
            }
        }

        /// <summary>
        /// Lets the user pick the files to merge and enables Merge only when two or more are
        /// picked.
        /// </summary>
        private void buttonFilesToMerge_Click(object sender, EventArgs e)
        {
            // The dialog is shared with the Select file button, which from now on also allows
            // several files and takes the first one as FileName.
            openFileDialog.Multiselect = true;
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                _filesToMerge = openFileDialog.FileNames;
                // The selection is kept even when too few files are picked, but Merge stays
                // disabled so it cannot be sent.
                if (_filesToMerge.Length < 2)
                {
                    MessageBox.Show(@"Please select at least two files to merge");
                    buttonMergeFiles.Enabled = false;
                    return;
                }

                textBoxLog.Text = @"Selected " + _filesToMerge.Length + " to merge. " +
                    @"Please select output merge format and click Merge button...";
                buttonMergeFiles.Enabled = true;
            }
        }

        /// <summary>
        /// Merges the selected files in the chosen format into one file beside the first selected
        /// file, and opens that file when it was written locally.
        /// </summary>
        private void buttonMergeFiles_Click(object sender, EventArgs e)
        {

            if (token == null)
            {
                MessageBox.Show(@"Invalid token, please login first");
                return;
            }

            Cursor.Current = Cursors.WaitCursor;

            // DOCX is the fallback when no other radio button is checked, matching the designer's
            // default.
            string mergeOutputFormat = "DOCX";
            if (radioButtonMergeToPDF.Checked)
            {
                mergeOutputFormat = "PDF";
            }
            else if (radioButtonMergeToRTF.Checked)
            {
                mergeOutputFormat = "RTF";
            }
            else if (radioButtonMergeToTXT.Checked)
            {
                mergeOutputFormat = "TXT";
            }

            string errors = string.Empty;

            // The default name is merged-documents plus the lower-cased format. A typed name loses
            // any path and extension first, so final.docx with PDF chosen becomes final.pdf.
            string baseFileName = @"merged-documents." + mergeOutputFormat.ToLower();
            if (textBoxMergeOutputFileNameNoExt.Text.Trim().Length > 0)
            {
                baseFileName = Path.GetFileNameWithoutExtension(textBoxMergeOutputFileNameNoExt.Text.Trim()) + @"." +
                               mergeOutputFormat.ToLower();
            }
            // Needs _filesToMerge; the button is enabled only after two or more files were
            // selected.
            string outputMergedFileName = Path.GetDirectoryName(_filesToMerge[0]) + Path.DirectorySeparatorChar.ToString() + baseFileName;

            try
            {
                HttpResponseMessage response = PostFilesAndMerge(_filesToMerge,
                                                                 outputMergedFileName, mergeOutputFormat);
                if (response != null)
                {
                    if (!response.IsSuccessStatusCode)
                    {
                        errors += response.Content.ReadAsStringAsync().Result + "; ";
                    }
                }
            }
            catch (Exception exc)
            {
                errors += exc.Message + "; ";
            }

            // A connection-level failure comes back as a 500 response, so it is reported here like
            // an HTTP error.
            if (errors != "")
            {
                MessageBox.Show(@"Merge errors: " + errors);
            }
            else
            {
                textBoxLog.Text = @"Merged file: " + outputMergedFileName;
                // Opens the merged file with its associated program. Only a file written here is
                // opened: with a post-back URL or "Return URL to data" none was written.
                if (textBoxPostBackUrl.Text.Trim().Length == 0 && cbkReturnUrlToData.Checked == false)
                {
                    System.Diagnostics.Process.Start(outputMergedFileName);
                }
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Posts all files in one multipart request to the merge endpoint with the output format
        /// and base file name, then saves or opens the result as PostFileAndConvert does. No
        /// template or returnHtml field is sent.
        /// </summary>
        private HttpResponseMessage PostFilesAndMerge(string[] inputDocFileNames, string outputSaveFileName, string mergeOutputFormat)
        {
            using (HttpClient client = new HttpClient())
            {
                try
                {
                    client.Timeout = TimeSpan.FromMinutes(10);
                    client.BaseAddress = new Uri(API_URL);
                    client.DefaultRequestHeaders.Accept.Clear();
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token.AccessToken);

                    MultipartFormDataContent form = new MultipartFormDataContent();
                    foreach (string fileName in inputDocFileNames)
                    {
                        var fileContent = new ByteArrayContent(File.ReadAllBytes(fileName));
                        fileContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment") { FileName = System.IO.Path.GetFileName(fileName) };
                        form.Add(fileContent);
                    }

                    form.Add(new StringContent(mergeOutputFormat), "outputFormat");
                    // Only the base name is sent; for a save path ending in final.pdf, the field
                    // is final.
                    form.Add(new StringContent(Path.GetFileNameWithoutExtension(outputSaveFileName)), "outputFilename");

                    if (cbkReturnUrlToData.Checked == false)
                    {
                        form.Add(new StringContent("true"), "returnData");
                    }
                    if (textBoxPostBackUrl.Text.Trim().Length > 0)
                    {
                        form.Add(new StringContent(textBoxPostBackUrl.Text.Trim()), "backUrl");
                    }
                    // Unlike the convert path, this one has a leading slash, so it resolves from
                    // the host root.
                    HttpResponseMessage response = client.PostAsync("/api/merge/mergedocuments", form).Result;
                    if (response.IsSuccessStatusCode)
                    {
                        if (textBoxPostBackUrl.Text.Trim().Length == 0)
                        {
                            if (cbkReturnUrlToData.Checked == false)
                            {
                                Byte[] responseByteArray = response.Content.ReadAsByteArrayAsync().Result;
                                File.WriteAllBytes(outputSaveFileName, responseByteArray);
                            }
                            else
                            {
                                OpenReturnedUrl(response.Content.ReadAsStringAsync().Result);
                            }
                        }
                    }
                    return response;
                }
                catch (AggregateException ex)
                {
                    // Same unwrapping as in PostFileAndConvert: the first inner exception, then
                    // its own inner exception if present.
                    Exception originalError = null;
                    if (ex.InnerExceptions != null
                        && ex.InnerExceptions.Any())
                    {
                        originalError = ex.InnerExceptions.First();
                        if (originalError.InnerException != null)
                        {
                            originalError = originalError.InnerException;
                        }
                    }

                    // Use a generic internal server error when the request is unsuccessful at a Connection level.
                    return new HttpResponseMessage(HttpStatusCode.InternalServerError)
                    {
                        Content = new StringContent(originalError != null
                                                        ? originalError.ToString()
                                                        : "Encountered an AggreggateException without any inner exceptions")
                    };
                }
            }
        }
    }
}
