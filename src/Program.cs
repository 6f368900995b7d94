using System;
using System.Collections.Generic;
using System.Linq;
using Aspose.Email.Mapi;
using System.IO;

namespace MailParserFromMsgFiles
{
    class Program
    {
        static void Main(string[] args)
        {
			int n;
			string domain;
			//Current directory
			string current_directory = Directory.GetCurrentDirectory(); //get app. directory/startup path
			// Relative to the working directory, which may differ from the program's folder.
			current_directory = Path.Combine(current_directory, "config.txt"); //get text file from directory

			//attach and read from the config.txt file
			string dir = File.ReadLines(current_directory).First(); //set directory to the first line of config.txt

			//get the files that ends with .msg
			string[] arrFiles = Directory.GetFiles(dir, "*.msg"); 

			//write to output file header information
			StreamWriter SaveFile = new StreamWriter(Path.Combine(dir, "MessageHeaderData.txt"));
			// Flushes each line, so the file keeps what was written even if a later message fails
			// to load.
			SaveFile.AutoFlush = true;
			// From here every Console.WriteLine goes into the text file, not the screen.
			Console.SetOut(SaveFile);

			foreach (var iFile in arrFiles) //loop through the array of .msg files
			{
				MapiMessage item = MapiMessage.FromFile(iFile); //Loads an Outlook message from a file system
				String from = item.Headers["FROM"] ?? ""; //a saved draft has no FROM header

				//locate the index of the '@' character in the header information.
				n = from.IndexOf('@');
				// Takes everything after the first '@'; if the header has no '@', IndexOf gives -1
				// and the whole header is kept.
				domain = from.Substring(n + 1);
				domain = domain.TrimEnd('>');
				//print out the domain names.
				Console.WriteLine("\n=========================================================\n");
				Console.WriteLine("Domain for blocking: " + domain);
				Console.WriteLine("\n=========================================================\n");

				//Access all of the messages' message headers.
				string[] allKeys = item.Headers.AllKeys;
				foreach (string key in allKeys)
				{
					Console.WriteLine(" {0}: {1}", key, item.Headers.Get(key));

				}
				Console.WriteLine("\n=========================================================\n");
				Console.WriteLine("End of mail header.");
				Console.WriteLine("\n=========================================================\n\n");
			}
			SaveFile.Close();

			//back to normal mode
			var normalConsoleWriter = new StreamWriter(Console.OpenStandardOutput());
			normalConsoleWriter.AutoFlush = true;
			Console.SetOut(normalConsoleWriter);

			Console.WriteLine("All information has been saved to " + Path.Combine(dir, "MessageHeaderData.txt") + "\n");
			Console.WriteLine("Press enter to exit..");
			Console.ReadLine();
		}
    }
}
