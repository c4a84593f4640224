/*
 * Runs Main on a temporary two-record hex file with console output captured, then checks the
 * printed settings and each echoed frame.
 */
using System;
using System.IO;
using Xunit;

namespace updater.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void MainSendsEachRecordWithItsCrc()
        {
            string hex = Path.GetTempFileName();
            // The first record holds 0x10 and 0x04 bytes, so its frame needs escapes; each reply
            // shows the raw record bytes plus the CRC, low byte first.
            File.WriteAllText(hex, ":0410000010041004C4\r\n:00000001FF\r\n");
            StringWriter output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);
            try
            {
                Program.Main(new[] { hex });
            }
            finally
            {
                Console.SetOut(console);
                File.Delete(hex);
            }

            Assert.Equal(new[]
            {
                "SPANISH COM1 9600 Even",
                "04-10-00-00-10-04-10-04-C4-9F-79",
                "00-00-00-01-FF-C1-2D",
                ""
            }, output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.None));
        }
    }
}
