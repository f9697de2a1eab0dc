/*
 * Unit tests of CmmFunction helpers that read static CmmVariable state. The Collection attribute
 * places them in the "CmmVariable" xunit collection, so they don't run in parallel with other
 * classes in it while they change the paths and LangCode.
 */
using System.IO;
using Alnefen.Bean;
using Alnefen.Class;
using SQLite;
using Xunit;

namespace Tests
{
    [Collection("CmmVariable")]
    public class AlnefenTests
    {
        /// <summary>
        /// A random file name under the temp folder gives each test its own language or database
        /// file.
        /// </summary>
        static string TempFile(string ext)
        {
            return Path.Combine(Path.GetTempPath(), "aln_" + Path.GetRandomFileName() + ext);
        }

        [Fact]
        public void GetTitle_GivesStoredTextOfChosenLanguage_ElseDefault()
        {
            CmmVariable.M_DataLangPath = TempFile(".json");
            File.WriteAllText(CmmVariable.M_DataLangPath, "{\"VN\":{\"HELLO\":\"Xin chào\"},\"EN\":{\"HELLO\":\"Hello\",\"BYE\":\"Bye\"}}");
            CmmVariable.sysConfig.LangCode = "VN";
            Assert.Equal("Xin chào", CmmFunction.getTitle("HELLO", "x"));
            // BYE exists only under EN, so in VN the default argument comes back.
            Assert.Equal("Tạm biệt", CmmFunction.getTitle("BYE", "Tạm biệt"));
            CmmVariable.sysConfig.LangCode = "EN";
            Assert.Equal("Hello", CmmFunction.getTitle("HELLO", "x"));
            CmmVariable.sysConfig.LangCode = "VN";
        }

        [Fact]
        public void GetAppSetting_ReadsBeanSettingsOfTheCreatedDb()
        {
            CmmVariable.M_DataPath = TempFile(".db3");
            // The row is inserted through a separate sqlite-net connection after instanceDB
            // creates the file, and getAppSetting must find it by KEY.
            CmmFunction.instanceDB(CmmVariable.M_DataPath);
            using (var con = new SQLiteConnection(CmmVariable.M_DataPath))
                con.Insert(new BeanSettings { KEY = "T1", VALUE = "30" });
            Assert.Equal("30", CmmFunction.getAppSetting("T1"));
            Assert.Null(CmmFunction.getAppSetting("NONE"));
        }

        [Fact]
        public void CalculatorPeriodic_ListsWeekDayBits_MondayFirst()
        {
            CmmVariable.sysConfig.LangCode = "VN";
            // Bits 2, 8 and 1 give Monday, Wednesday and Sunday; Sunday's bit 1 is listed last,
            // and 64 is Saturday.
            Assert.Equal("Thứ 2, Thứ 4, Chủ nhật", CmmFunction.calculatorPeriodic(2 | 8 | 1));
            CmmVariable.sysConfig.LangCode = "EN";
            Assert.Equal("Sat", CmmFunction.calculatorPeriodic(64));
            CmmVariable.sysConfig.LangCode = "VN";
        }

        [Fact]
        public void NumberAndTextRules()
        {
            Assert.Equal(13000, CmmFunction.RoundThousand(12500));
            Assert.Equal(12000, CmmFunction.RoundThousand(12499));
            Assert.Equal("1.234.567đ", CmmFunction.formatNumberInt(1234567, "đ"));
            Assert.Equal("-5.000", CmmFunction.formatNumberInt(-5000));
            Assert.Equal("0", CmmFunction.formatNumberInt(0));
            Assert.Equal("Ho Chi Minh - Da Nang", CmmFunction.removeSignVietnamese("Hồ Chí Minh - Đà Nẵng"));
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", "abc".GetMd5Hash());
            Assert.True(CmmFunction.CheckIsNewVer("1.0.1", "1.0"));
            // 1.0.1 must count as newer than 1.0, while 1.0 must not count as newer than 1.0.0.
            Assert.False(CmmFunction.CheckIsNewVer("1.0", "1.0.0"));
        }
    }
}
