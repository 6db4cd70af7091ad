/*
 * Checks that CALLAZA_FormFileSrf reads a form's visibility and its left, top, width and height
 * from the form element of an SRF XML file. Changed values written with Save(path) must land only
 * in the other file, and Save() without arguments must overwrite the file that was read.
 */
using System.IO;
using CALLAZA.Base.AddOn;
using Xunit;

namespace CALLAZA.Base.Tests
{
    public class FormFileSrfTests
    {
        [Fact]
        public void LayoutIsReadChangedAndSavedInPlaceOrAside()
        {
            // GetTempFileName creates both files empty, so Save(copy) writes over an existing
            // file.
            string file = Path.GetTempFileName(), copy = Path.GetTempFileName();
            File.WriteAllText(file, "<Application><forms><action type=\"add\"><form uid=\"F1\" visible=\"0\" left=\"10\" top=\"20\" width=\"300\" height=\"200\"/></action></forms></Application>");

            var srf = new CALLAZA_FormFileSrf(file);
            Assert.False(srf.Visible);
            Assert.Equal(new[] { 10, 20, 300, 200 }, new[] { srf.Left, srf.Top, srf.Width, srf.Height });

            srf.Visible = true; srf.Left = 11; srf.Top = 21; srf.Width = 301; srf.Height = 201;
            srf.Save(copy);
            var aside = new CALLAZA_FormFileSrf(copy);
            Assert.True(aside.Visible);
            Assert.Equal(new[] { 11, 21, 301, 201 }, new[] { aside.Left, aside.Top, aside.Width, aside.Height });
            // Rereading the first file proves that Save(copy) left it untouched.
            Assert.False(new CALLAZA_FormFileSrf(file).Visible);

            srf.Save();
            Assert.Equal(301, new CALLAZA_FormFileSrf(file).Width);
            File.Delete(file); File.Delete(copy);
        }
    }
}
