/*
 * End-to-end test of the web site. It fills the test database, starts the site's run script as a
 * separate process on a free port with the test folder as its working directory, and reads the
 * page over HTTP. The first visit must rename person 1 to John Doe in the database and list every
 * person with their phones, while the grid shows only the first person's phones. A post-back that
 * picks person 2 in the combo box must switch the grid to Bob Stone's phone.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using PersistentClasses;
using PersistentClasses.Bll;
using Telerik.OpenAccess;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The site as BestPracticesMasterPage/run starts it, on the test's database and a free port.
    /// </summary>
    public class SiteTests : DatabaseTest
    {
        [Fact]
        public void FirstVisitRenamesAndListsThenAPostBackShowsTheChosenPersonsPhones()
        {
            SavePeople();
            // Binding to port 0 makes the operating system pick a free port; the listener is
            // stopped before the site starts so that the site can bind to it.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/Default.aspx";
            // The run script is found four folders above the test binaries.
            ProcessStartInfo start = new ProcessStartInfo("bash", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../BestPracticesMasterPage/run"));
            start.UseShellExecute = false;
            start.WorkingDirectory = Folder;
            start.EnvironmentVariables["PORT"] = ((IPEndPoint)listener.LocalEndpoint).Port.ToString();
            listener.Stop();
            Process site = Process.Start(start);
            try
            {
                WebClient client = new WebClient();
                string page = null;
                // Retries every half second while the site starts. The first 120 failures, about a
                // minute, are swallowed; the 121st WebException propagates and fails the test.
                for (int tries = 0; page == null; tries++)
                {
                    try { page = client.DownloadString(url); }
                    catch (WebException) when (tries < 120) { Thread.Sleep(500); }
                }
                // In the textarea, each person is followed by their numbers on lines indented two
                // spaces; Ann Lee now appears as John Doe.
                Assert.Contains("John Doe:\n  555-0101\n  555-0102\nBob Stone:\n  555-0200\n</textarea>", page);
                Assert.Contains("<td>555-0101</td>", page);
                Assert.Contains("<td>555-0102</td>", page);
                Assert.DoesNotContain("<td>555-0200</td>", page);
                Assert.Contains("<option value=\"1\">John Doe</option>", page);
                Assert.Contains("<option value=\"2\">Bob Stone</option>", page);
                // Checks that the rename reached the database, not only the page.
                using (IObjectScope scope = ObjectScopeProvider1.GetNewObjectScope())
                    Assert.Equal("John Doe", TestingPersonManager.GetItem(1, scope).Name);

                // Each request's scope is disposed with its page, so ten requests leave no more handles open.
                int afterOne = OpenHandles(Path.Combine(Folder, "backend.db"));
                for (int i = 1; i < 10; i++)
                    client.DownloadString(url);
                Assert.True(OpenHandles(Path.Combine(Folder, "backend.db")) <= afterOne);

                NameValueCollection form = new NameValueCollection();
                // Copies every hidden field from the first page so the post-back carries the
                // page's state. __EVENTTARGET names the combo box as the control whose change
                // raised the post-back.
                foreach (Match hidden in Regex.Matches(page, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
                    form[hidden.Groups[1].Value] = hidden.Groups[2].Value;
                form["__EVENTTARGET"] = "ctl00$MainContent$RadComboBox1";
                form["ctl00$MainContent$RadComboBox1"] = "2";
                string posted = Encoding.UTF8.GetString(client.UploadValues(url, form));
                Assert.Contains("<td>555-0200</td>", posted);
                Assert.DoesNotContain("<td>555-0101</td>", posted);
            }
            finally
            {
                // kill sends SIGTERM to the script process, and the test then waits for that
                // process to end.
                Process.Start("kill", site.Id.ToString()).WaitForExit();
                site.WaitForExit();
            }
        }

        private static int OpenHandles(string file)
        {
            ProcessStartInfo find = new ProcessStartInfo("bash", "-c \"find /proc/[0-9]*/fd -lname '" + file + "' 2>/dev/null | wc -l\"");
            find.UseShellExecute = false;
            find.RedirectStandardOutput = true;
            using (Process process = Process.Start(find))
                return int.Parse(process.StandardOutput.ReadToEnd().Trim());
        }
    }
}
