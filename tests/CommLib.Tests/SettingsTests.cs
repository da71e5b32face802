/*
 * Checks the app.config writer and reader, the XML value reader and the dial-up settings loader
 * against files made in the temporary folder. Config creates an empty program file and, when
 * settings are given, a .config beside it with an appSettings section. It returns the .config
 * path, which every reader and writer here takes. The writer's changes reach disk through Save,
 * after which a fresh reader sees them.
 */
using System;
using System.IO;
using X.CommLib.Miscellaneous;
using X.CommLib.Net.RasManagement;
using X.CommLib.Threader;
using X.CommLib.Xml;
using Xunit;

namespace CommLib.Tests
{
    public class SettingsTests : TempDir
    {
        /// <summary>A program file with its .config beside it (AppConfigReader needs both).</summary>
        private string Config(string name, string settings = null)
        {
            // The empty program file has to exist beside the config; the alone.exe.config case
            // below expects FileNotFoundException when it does not.
            var exe = In(name);
            File.WriteAllText(exe, "");
            if (settings != null)
                File.WriteAllText(exe + ".config", "<configuration><appSettings>" + settings + "</appSettings></configuration>");
            // When settings is null no .config is written, yet its path is still returned, so the
            // writer test starts with no config file and Save has to create it.
            return exe + ".config";
        }

        [Fact]
        public void WriterSavesSettingsThatAReaderLoadsBack()
        {
            var path = Config("tool.exe");
            var writer = new AppConfigWriter(path);
            writer.SetAppValue("Count", 3);
            // Setting the same key twice keeps a single entry, with the last value, 4, at the
            // key's first position in AllKeys.
            writer.SetAppValue("Count", 4);
            writer.SetAppValue("Enabled", true);
            writer.SetAppValue("Wait", 90);
            // A null value is stored as an empty string, which the reader returns instead of the
            // default.
            writer.SetAppValue("Name", (object)null);
            writer.SetAppValue("Gone", "x");
            // The deleted key leaves no trace in AllKeys, and the remaining keys stay in insertion
            // order.
            writer.DeleteValue("Gone");
            writer.Save();

            var reader = new AppConfigReader(path);
            Assert.Equal(new[] { "Count", "Enabled", "Wait", "Name" }, reader.AllKeys);
            Assert.Equal(4, reader.GetAppInt("Count", 0));
            Assert.True(reader.GetAppBool("Enabled"));
            // An integer setting read as a TimeSpan counts seconds, so 90 becomes a minute and a
            // half.
            Assert.Equal(TimeSpan.FromSeconds(90), reader.GetAppTimSpan("Wait", TimeSpan.Zero));
            Assert.Equal("", reader.GetAppString("Name", "def"));
        }

        [Fact]
        public void ReaderFallsBackToTheDefaultOrRefusesAFileThatIsNoProgramConfig()
        {
            var reader = new AppConfigReader(Config("app.exe", "<add key=\"Flag\" value=\"yes\" /><add key=\"Num\" value=\"x1\" />"));
            Assert.Equal("def", reader.GetAppString("Missing", "def"));
            Assert.True(reader.GetAppBool("Flag", true)); // only true/false parse
            // "x1" does not parse as a number, so the default 1.5 comes back instead of an
            // exception.
            Assert.Equal(1.5, reader.GetAppDouble("Num", 1.5));

            // settings.xml does not exist either, yet NotSupportedException comes back, so the
            // file name is checked before the file's existence.
            Assert.Throws<NotSupportedException>(() => new AppConfigReader(In("settings.xml")));
            // The name has the right form, but there is no alone.exe program file, so the reader
            // reports a missing file.
            Assert.Throws<FileNotFoundException>(() => new AppConfigReader(In("alone.exe.config")));
        }

        [Fact]
        public void XmlValueReaderReadsTypedValuesBelowARoot()
        {
            var path = In("v.xml");
            File.WriteAllText(path, "<root><app version=\"1.2.3\"><name>AliFaFa</name><count>5</count>" +
                                    "<mode>Warn</mode><built>2024-01-02T03:04:05</built></app></root>");
            // All paths below are relative to the root/app node; "." together with an attribute
            // name reads an attribute of that node itself.
            var reader = new XmlValueReader(path, "root/app");

            Assert.Equal("AliFaFa", reader.ReadNodeString("name"));
            Assert.Equal(5, reader.ReadNodeValue<int>("count"));
            Assert.Equal(new Version(1, 2, 3), reader.ReadAttributeValue<Version>(".", "version"));
            // Enum values are parsed from their names, so "Warn" becomes LoggingType.Warn.
            Assert.Equal(LoggingType.Warn, reader.ReadNodeValue<LoggingType>("mode"));
            Assert.Equal(new DateTime(2024, 1, 2, 3, 4, 5), reader.ReadNodeValue<DateTime>("built"));
            // A missing node gives back the default, 9, while a node whose text cannot convert
            // throws FormatException.
            Assert.Equal(9, reader.ReadNodeValue("missing", 9));
            Assert.Throws<FormatException>(() => reader.ReadNodeValue("name", 9)); // there, but no number
        }

        [Fact]
        public void RasAppParamsLoadsItsKeysFromAConfigFile()
        {
            var ras = new RasAppParams();
            ras.LoadFromAppSettingFile(Config("ras.exe",
                "<add key=\"AutoDialEnable\" value=\"true\" /><add key=\"AutoDialEntryName\" value=\"adsl\" />" +
                "<add key=\"AutoDialAccount\" value=\"user\" /><add key=\"AutoDialPass\" value=\"pw\" />" +
                "<add key=\"AutoDialPhoneBookAddress\" value=\" AllUser \" /><add key=\"AutoDialCreateEntry\" value=\"true\" />" +
                "<add key=\"AutoDialOnlineKeepTime\" value=\"0.5\" /><add key=\"AutoDialOfflineKeepTime\" value=\"45\" />" +
                "<add key=\"AutoDialErrorSleepTime\" value=\"120\" />"));

            Assert.True(ras.Enable && ras.AutoCreateEntry);
            Assert.Equal(new[] { "adsl", "user", "pw" }, new[] { ras.ConnName, ras.Account, ras.Pass });
            // The phone-book value " AllUser " matches RasDialBookType.AllUser despite its
            // surrounding spaces.
            Assert.Equal(RasDialBookType.AllUser, ras.BookType);
            Assert.Equal(TimeSpan.FromMinutes(30), ras.OnlineTimeSpan); // hours
            Assert.Equal(TimeSpan.FromSeconds(45), ras.OfflineTimeSpan); // seconds
            // AutoDialErrorSleepTime is in seconds as well: 120 gives two minutes.
            Assert.Equal(TimeSpan.FromMinutes(2), ras.ErrorTimeSpan);
        }

        [Fact]
        public void RasAppParamsRefusesAnUnknownPhoneBookOrAnEnabledDialWithoutName()
        {
            var ras = new RasAppParams();
            // A phone-book value that matches no RasDialBookType name is refused.
            Assert.Throws<NotSupportedException>(() => ras.LoadFromAppSettingFile(
                Config("book.exe", "<add key=\"AutoDialPhoneBookAddress\" value=\"modem\" />")));
            // AutoDialEnable set to true without an AutoDialEntryName is refused.
            Assert.Throws<NotSupportedException>(() => ras.LoadFromAppSettingFile(
                Config("noname.exe", "<add key=\"AutoDialEnable\" value=\"true\" />")));
        }
    }
}
