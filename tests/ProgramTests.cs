/*
 * Builds a temporary folder whose config.txt names a mail folder, fills that mail folder with four
 * .msg files carrying different transport headers plus one .txt file, and runs the built program
 * as a separate dotnet process in that folder. It then checks the console message and, in the
 * output file, each message's blocking domain and its header lines, and that the .txt file's
 * address is absent.
 */
using System;
using System.Diagnostics;
using System.IO;
using MsgKit;
using Xunit;

public class ProgramTests
{
    /// <summary>
    /// An empty headers string gives a message with no transport headers.
    /// </summary>
    static void Save(string path, string headers)
    {
        using (var email = new Email(new Sender("ann@example.com", "Ann"), "Hi"))
        {
            email.TransportMessageHeadersText = headers;
            email.Save(path);
        }
    }

    [Fact]
    public void WritesDomainAndHeadersOfEachMsgFile()
    {
        var work = Directory.CreateTempSubdirectory().FullName;
        var mail = Directory.CreateDirectory(Path.Combine(work, "mail")).FullName;
        // The mail folder path is followed by a newline.
        File.WriteAllText(Path.Combine(work, "config.txt"), mail + "\n");
        Save(Path.Combine(mail, "a.msg"), "From: Ann <ann@example.com>\r\nX-Test: one\r\n");
        Save(Path.Combine(mail, "b.msg"), "From: <postmaster>\r\n");
        Save(Path.Combine(mail, "d.msg"), "From: bob@plain.org\r\n");
        Save(Path.Combine(mail, "e.msg"), "");
        File.WriteAllText(Path.Combine(mail, "c.txt"), "From: <eve@other.org>");

        var dll = Path.Combine(AppContext.BaseDirectory, "MailParserFromMsgFiles.dll");
        var start = new ProcessStartInfo("dotnet", dll) { WorkingDirectory = work, RedirectStandardInput = true, RedirectStandardOutput = true };
        using (var program = Process.Start(start))
        {
            // Sends one empty line to the program's standard input.
            program.StandardInput.WriteLine();
            var output = Path.Combine(mail, "MessageHeaderData.txt");
            Assert.Contains("All information has been saved to " + output, program.StandardOutput.ReadToEnd());
            program.WaitForExit();
            var text = File.ReadAllText(output);
            Assert.Contains("Domain for blocking: example.com\n", text);
            Assert.Contains(" X-Test: one\n", text);
            // No '@': the whole header is kept, less its closing '>'.
            Assert.Contains("Domain for blocking: <postmaster\n", text);
            Assert.Contains(" From: <postmaster>\n", text);
            Assert.Contains("Domain for blocking: plain.org\n", text);
            // A draft without headers still gets its block, with no domain.
            Assert.Contains("Domain for blocking: \n", text);
            Assert.DoesNotContain("other.org", text);
        }
        // Runs only when every assertion passes, since a failing Assert throws first.
        Directory.Delete(work, true);
    }
}
