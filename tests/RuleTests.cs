/*
 * Tests the program's angle parsing and formatting, and its escaping of text sent to the mount, by
 * calling MainForm's private helpers through the driver.
 */
using System.Globalization;
using System.Linq;
using System.Threading;
using Xunit;

namespace MountConfigurator.Tests
{
    public class RuleTests
    {
        private static double? ParseAngle(MainFormDriver app, string text, int first_element, int last_element)
        {
            // The fourth slot receives the out value once Invoke returns; a false result maps to
            // null.
            object[] args = { text, first_element, last_element, 0.0 };
            return (bool)app.Call("TryParseAngle", args) ? (double)args[3] : (double?)null;
        }

        [Fact]
        public void Angles_AreParsedInEveryWrittenForm_AndRefusedWhenTheyCannotBePlaced()
        {
            using (MainFormDriver app = new MainFormDriver())
            {
                // 45° 30' 15.5" gives 45·3600 + 30·60 + 15.5 = 163815.5 arcseconds, with or
                // without the unit marks.
                Assert.Equal(163815.5, ParseAngle(app, "45° 30' 15.5\"", 0, 2));
                Assert.Equal(163815.5, ParseAngle(app, "45 30 15.5", 0, 2));
                Assert.Equal(-45000.0, ParseAngle(app, "-12° 30'", 0, 2));
                Assert.Equal(1815.0, ParseAngle(app, "30' 15\"", 0, 2));
                // Elements 5 and 6 read hours and minutes: 1h 30m is 22.5°, or 81000 arcseconds.
                Assert.Equal(81000.0, ParseAngle(app, "1:30", 5, 6));
                // A fraction on degrees followed by minutes is refused, as are text that is not a
                // number and empty input.
                Assert.Null(ParseAngle(app, "12.5° 30'", 0, 2));
                Assert.Null(ParseAngle(app, "10' 5", 0, 1));
                Assert.Null(ParseAngle(app, "12 x", 0, 2));
                Assert.Null(ParseAngle(app, "", 0, 2));
                CultureInfo culture = Thread.CurrentThread.CurrentCulture;
                CultureInfo thai = (CultureInfo)new CultureInfo("th-TH").Clone();
                thai.NumberFormat.NativeDigits = "๐๑๒๓๔๕๖๗๘๙".Select(c => c.ToString()).ToArray();
                // Parsing must give the same result under a culture with its own native digits.
                // The culture is restored in finally so later tests run under the usual one.
                Thread.CurrentThread.CurrentCulture = thai;
                try
                {
                    Assert.Equal(163815.5, ParseAngle(app, "45° 30' 15.5\"", 0, 2));
                }
                finally
                {
                    Thread.CurrentThread.CurrentCulture = culture;
                }
                // Formatting reverses the 81000 example with the sign in front; 0.05 arcseconds
                // shows with two decimal places of seconds.
                Assert.Equal("-1h 30m", app.Call("AngleText", -81000.0, 0, 5, 6, false, 0));
                Assert.Equal("0° 00' 00.05\"", app.Call("AngleText", 0.05, 2, 0, 2, false, 0));
            }
        }

        [Fact]
        public void CommStrings_EscapeTheFieldSeparators_AndRefuseABrokenEscape()
        {
            using (MainFormDriver app = new MainFormDriver())
            {
                // Comma, hash and newline each become $ followed by two hex digits, and $ itself
                // doubles to $$.
                Assert.Equal("a$2cb$23$$c$0a", app.Call("escape_comm_string", "a,b#$c\n"));
                // Upper-case hex decodes too, and the by-ref second argument becomes true on
                // success.
                object[] args = { "a$2Cb$23$$c$0a", false };
                Assert.Equal("a,b#$c\n", app.Call("unescape_comm_string", args));
                Assert.True((bool)args[1]);
                // A truncated escape drops the rest of the text and reports false, and so does a
                // bare comma.
                args = new object[] { "ab$2", true };
                Assert.Equal("ab", app.Call("unescape_comm_string", args));
                Assert.False((bool)args[1]);
                args = new object[] { "a,b", true };
                app.Call("unescape_comm_string", args);
                Assert.False((bool)args[1]);
            }
        }
    }
}
