using System;
using System.Diagnostics;
using System.IO;
using System.Numerics;
using System.Threading.Tasks;
using Xunit;

namespace StackOverflow.Tests
{
    public class ProgramTests
    {
        /// <summary>
        /// Starts the built program as a user would. Its built-in numbers are too large for Peano
        /// chains, so the run must end in a stack overflow inside OfInteger, printing nothing.
        /// </summary>
        [Fact]
        public async Task StartEndsInStackOverflowInsideOfInteger()
        {
            string program = Path.Combine(AppContext.BaseDirectory, "Program.dll");
            ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + program + "\"")
            {
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };
            using (Process process = Process.Start(start))
            {
                Task<string> output = process.StandardOutput.ReadToEndAsync();
                Task<string> error = process.StandardError.ReadToEndAsync();
                string errorText = await error;
                await process.WaitForExitAsync();
                Assert.NotEqual(0, process.ExitCode);
                Assert.Equal("", await output);
                Assert.StartsWith("Stack overflow.", errorText);
                int ofInteger = errorText.LastIndexOf("at StackOverflow.Peano.OfInteger(");
                Assert.True(ofInteger >= 0);
                Assert.True(errorText.IndexOf("at StackOverflow.Program.Main()", ofInteger) > ofInteger);
            }
        }

        /// <summary>
        /// The chain that Main joins, on small numbers: 2^5 mod 7 = 32 mod 7 = 4.
        /// </summary>
        [Fact]
        public void PowerModuloChainComputesModularPower()
        {
            Peano.Nat power = Peano.Power(Peano.OfInteger(2), Peano.OfInteger(5));
            BigInteger result = Peano.ToInteger(Peano.Modulo(power, Peano.OfInteger(7)));
            Assert.Equal(4, result);
        }
    }
}
