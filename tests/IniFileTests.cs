using System.IO;
using Xunit;

namespace G2RuntimeSetup
{
    public class IniFileTests
    {
        [Fact]
        public void ReadsTheKeyOfTheNamedSectionOnly()
        {
            string path = Path.GetTempFileName();
            // Thinclient_IP also comes first under [Other], and Version exists only there. This
            // proves only the named section is searched.
            File.WriteAllText(path, "[Other]\r\nThinclient_IP=10.0.0.1:1\r\nVersion=1\r\n[Gestionale2 Valnotia Client]\r\nPath=x\r\nThinclient_IP=host:5632\r\n");
            IniFile ini = new IniFile(path);
            Assert.Equal("host:5632", ini.IniReadValue(IniFile.g2zClientSection, IniFile.g2zTcIP));
            Assert.Equal("", ini.IniReadValue(IniFile.g2zClientSection, "Version"));
            File.Delete(path);
        }
    }
}
