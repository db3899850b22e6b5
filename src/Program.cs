using System;
using System.IO;
using System.Numerics;
using System.Text;
using Microsoft.FSharp.Core;

namespace StackOverflow
{
    internal static class Program
    {
        internal static Peano.Nat message;
        internal static Peano.Nat exponent;
        internal static Peano.Nat modulus;
        internal static BigInteger result;
        internal static PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit> lineFormat;
        internal static byte[] resultBytes;
        internal static BigInteger resultValue;

        /// <summary>
        /// Computes message^exponent mod modulus with Peano arithmetic, then prints the resulting
        /// bytes as UTF-8 text.
        /// </summary>
        public static void Main()
        {
            // OfInteger recurses once per unit of the parsed value, so building these chains is
            // where the stack is exhausted.
            message = Peano.OfInteger(BigInteger.Parse("33423998710575643631362225429425392851090952638043250107372622024577329984305302114424528524184145542920103250866878018099187477785659378437636811011349507664997098965288370159438897472203188113174500149898646241021206059726004223144914889900637145837675086792447420138610734515886598466653425757867161798866307466437906171906355348771485084952314854799404837517806734610123419289609813066784078203125"));
            exponent = Peano.OfInteger(BigInteger.Parse("3403600377294837896130433403491725273860438459971888177819108238676070448090783675744416299931230286083990789628739660929710340128682438261723565387115613259035559282553975491076391190043552815747403040627418572970975260511906830355841384976858790747789361215643640366116903712445416748501914922269450658311940118763739353535950884944327959778539229794252675903044215484320509734208947006867341752115804334199094397768766488738069037866746498014305929168123028421577791454449189026547848293432046197093460710641446450849754128013995351128597475769856358040382990849993181733358479216058533284787263572173745679212023"));
            modulus = Peano.OfInteger(BigInteger.Parse("7941734213687955090971011274814025639007689739934405748244585890244164378878495243403638033172870667529311842467059208835990793633592355944021652569936430937749638325959276145844912776768289903410607094797310003598942274527782604163629898279337178411508509503168494187606108662372639079837801485295384869394705297897985671612735732857410225917091365252386044346954475253330733402485365327743295908685317687815924049756174328359308730400398436938443894144851711631233576180206112256109120151507342398424184022037102571685966929156752145447477336245427762627907545478260393526353692895687145542356892010058651561361379"));
            // Power runs before Modulo, so the unreduced power would have to be built in full
            // first.
            result = Peano.ToInteger(Peano.Modulo(Peano.Power(Peano.Message, Peano.Exponent), Peano.Modulus));
            // "%s" formats a single string argument followed by a newline, writing to the
            // TextWriter given below.
            lineFormat = new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>("%s");
            FSharpFunc<string, Unit> printLine = PrintfModule.PrintFormatLineToTextWriter(Console.Out, Peano.LineFormat);
            resultValue = Peano.Result;
            // The arguments mean unsigned and big-endian: no sign byte is added, and the most
            // significant byte comes first, matching reading order for text.
            resultBytes = resultValue.ToByteArray(true, true);
            printLine.Invoke(Encoding.UTF8.GetString(Peano.ResultBytes));
        }
    }
}
