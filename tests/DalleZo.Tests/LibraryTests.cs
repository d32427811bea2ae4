/*
 * Checks date handling: day-first strings with slashes, dashes or two-digit years, the minimum
 * date for null, empty or impossible input, and quoted ISO literals, with "null" for no date. The
 * literal test runs through Ui.run and reads the literal back from the database.
 */
using System;

namespace DalleZo.Tests
{
    public class LibraryTests
    {
        [Fact]
        public void Dates_are_read_day_first_and_unreadable_ones_give_the_minimum()
        {
            var jan23 = new DateTime(2023, 1, 23);
            Assert.Equal(jan23, u.toDate("23/01/2023"));
            Assert.Equal(jan23, u.toDate("23/01/23"));
            Assert.Equal(jan23, u.toDate("23-01-2023"));
            Assert.Equal(jan23, u.toDate(jan23));
            Assert.Equal(DateTime.MinValue, u.toDate(DBNull.Value));
            Assert.Equal(DateTime.MinValue, u.toDate(""));
            Assert.Equal(DateTime.MinValue, u.toDate("13/13/2023"));
            Assert.Equal("01/04/24", u.ddDate(new DateTime(2024, 4, 1)));
        }

        [Fact]
        public void Date_literals_are_iso_and_null_for_no_date()
        {
            // Ui.run is needed here because Ui.Db is only set once the first run has started the
            // UI thread and opened the connection.
            Ui.run(() =>
            {
                Assert.Equal("'2023-01-23'", Ui.Db.mmDate("23/01/2023"));
                Assert.Equal("'2023-01-23'", Ui.Db.mmDate(new DateTime(2023, 1, 23), 0));
                Assert.Equal("null", Ui.Db.mmDate(DBNull.Value));
                Assert.Equal("null", Ui.Db.mmDate(""));
                // The database itself casts the literal, so a field order it reads differently
                // would give another date or fail.
                Assert.Equal(new DateTime(2023, 1, 23), Ui.Db.executeSQL("select " + Ui.Db.mmDate("23/01/2023") + "::date as d").Rows[0]["d"]);
            });
        }
    }
}
