using System.IO;
using System.Reflection;
using NUnit.Framework;
using TorvaZa.FactoryTalk.FTActivationBoost;
using TorvaZa.FactoryTalk.FTActivationBoostClient;

namespace Activation.Tests
{
    [TestFixture]
    public class ActivationTests
    {
        /// <summary>The service as its console mode starts it, asked for its version by the client.</summary>
        [Test]
        public void ClientGetsTheServiceVersion()
        {
            BoostController controller = new BoostController(new Program.SimTracer());
            controller.OnStart();
            try
            {
                string version = ActivationBoostClient.SharedInstance.GetBoostServiceVersion();
                Assert.AreEqual(typeof(BoostController).Assembly.GetName().Version.ToString(), version);
            }
            finally
            {
                ActivationBoostClient.SharedInstance.Shutdown();
                controller.OnStop();
            }
        }

        static int RunProtOnly(params string[] args)
        {
            MethodInfo main = Assembly.Load("FTAProtOnly").GetType("FTAProtOnly.Program")
                .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            return (int)main.Invoke(null, new object[] { args });
        }

        /// <summary>The licence server stand-in refuses: no switch ends in success (0).</summary>
        [Test]
        public void ProtOnlySwitchesAreRefused()
        {
            string update = Path.Combine(Path.GetTempPath(), "activation-test.wbb");
            File.WriteAllText(update, "not a licence");

            try
            {
                Assert.AreNotEqual(0, RunProtOnly("/check"));
                Assert.AreNotEqual(0, RunProtOnly("/UNINSTALL"));
                Assert.AreNotEqual(0, RunProtOnly("/import", update));
            }
            finally
            {
                File.Delete(update);
            }
        }

        [Test]
        public void ProtOnlyBadArgumentsGiveMinusOne()
        {
            Assert.AreEqual(-1, RunProtOnly());
            Assert.AreEqual(-1, RunProtOnly("/bogus"));
            Assert.AreEqual(-1, RunProtOnly("/import", Path.Combine(Path.GetTempPath(), "missing.wbb")));
            Assert.AreEqual(-1, RunProtOnly("/import", "a.txt", "b"));
        }
    }
}
