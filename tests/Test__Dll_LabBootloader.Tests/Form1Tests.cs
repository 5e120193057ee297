/*
 * Runs end-to-end tests of Form1 by clicking its buttons by control name, then checking list rows,
 * labels and the captions of message boxes that a polling timer closes and records. xUnit creates
 * a new instance for each test, so the constructor and Dispose bracket every test with a fresh
 * form and a fresh temporary device file. That file is named through the LABBOOTLOADER_DEVICES
 * environment variable, which is process-wide, so a test that points it elsewhere relies on the
 * next constructor setting it again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Test__Dll_LabBootloader.Tests
{
    /// <summary>
    /// Drives the real Form1 through its controls, over the stand-in library in stubs/ (found through
    /// LD_LIBRARY_PATH). Message boxes are closed by a timer, which keeps their captions in Boxes.
    /// </summary>
    public class Form1Tests : IDisposable
    {
        // Two boards of the updater's product (0x15) around one of another product, as in stubs/devices.txt.
        const string Devices = "0012 3456789a 01020304 15 1\n0012 3456789b 01000200 42 1\n0012 3456789c 01010305 15 2\n";
        /// <summary>
        /// Path.GetTempFileName creates an empty file at once; the constructor fills it and Dispose
        /// deletes it.
        /// </summary>
        readonly string devicesFile = Path.GetTempFileName();
        readonly Form1 form = new Form1();
        /// <summary>
        /// A Windows Forms timer ticks on the UI message loop, so it still runs while a modal
        /// message box blocks a click and can close that box.
        /// </summary>
        readonly Timer boxCloser = new Timer { Interval = 50 };
        /// <summary>
        /// Captions in the order their boxes were closed; tests compare the whole list, so any
        /// extra box fails them.
        /// </summary>
        readonly List<string> Boxes = new List<string>();

        public Form1Tests()
        {
            File.WriteAllText(devicesFile, Devices);
            Environment.SetEnvironmentVariable("LABBOOTLOADER_DEVICES", devicesFile);
            boxCloser.Tick += (sender, e) =>
            {
                // ToList copies the matches first because closing a form changes
                // Application.OpenForms while it is being enumerated.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Text == "Result:" || f.Text == "Error:").ToList())
                {
                    Boxes.Add(box.Text);
                    box.Close();
                }
            };
            boxCloser.Start();
            // PerformClick does nothing unless the button can be selected, which needs the form to
            // be shown.
            form.Show();
        }

        public void Dispose()
        {
            // Disposing the timer stops its ticks.
            boxCloser.Dispose();
            form.Close();
            File.Delete(devicesFile);
        }

        T Find<T>(string name) where T : Control
        {
            // Searches nested containers because of the true argument; Single throws if the name
            // matches no control or several.
            return (T)form.Controls.Find(name, true).Single();
        }

        void Click(string name)
        {
            Find<Button>(name).PerformClick();
        }

        List<string> Rows(string listName)
        {
            return Find<ListBox>(listName).Items.Cast<string>().ToList();
        }

        /// <summary>
        /// Writes size zero bytes; only the size matters to the tests, and zero makes uploads end
        /// with an error.
        /// </summary>
        string WriteFirmware(int size)
        {
            string path = Path.GetTempFileName();
            File.WriteAllBytes(path, new byte[size]);
            return path;
        }

        [Fact]
        public void WindowStartsWithSearchTimeSelected()
        {
            Assert.NotNull(Find<ComboBox>("cbxSearchTime").SelectedItem);
        }

        [Fact]
        public void SearchListsOnlyTheBoardsOfTheProduct()
        {
            Click("btn_WaitForDevices");

            // Only the 0x15 boards are listed, with version 01020304 shown as Boot Ver 1.2 and
            // Firmware Ver 3.4, while the counter includes the 0x42 board as well.
            Assert.Equal(new[] { "MAC: 00123456789a , Boot Ver: 1.2 Firmware Ver:3.4", "MAC: 00123456789c , Boot Ver: 1.1 Firmware Ver:3.5" }, Rows("lstDev"));
            Assert.Equal("Discovered devices:3", Find<Label>("lbl_ContatoreSchede").Text);
        }

        [Fact]
        public void SearchWithoutBoardListShowsErrorAndListsNothing()
        {
            // No file exists at this path, so the search fails.
            Environment.SetEnvironmentVariable("LABBOOTLOADER_DEVICES", devicesFile + ".missing");

            Click("btn_WaitForDevices");

            Assert.Equal(new[] { "Error:" }, Boxes);
            Assert.Empty(Rows("lstDev"));
        }

        [Fact]
        public void SelectFilePutsChosenPathInFirmwareFileBox()
        {
            string firmware = WriteFirmware(16);
            Timer answer = new Timer { Interval = 100 };
            answer.Tick += (sender, e) =>
            {
                // This tick runs inside the open dialog's message loop and retries every 100 ms
                // until the window titled Open appears, then stops so it acts only once.
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Open");
                if (dialog == null)
                {
                    return;
                }
                answer.Stop();
                // Picks the editable file-name box, an exact ComboBox with DropDown style.
                dialog.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = firmware;
                dialog.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
            };
            answer.Start();

            // Returns only after the timer has closed the dialog.
            Click("btnSelectFile");

            answer.Dispose();
            Assert.Equal(firmware, Find<TextBox>("txtFirmFile").Text);
        }

        [Fact]
        public void FirmwareUpdateUploadsToEveryListedBoard()
        {
            Click("btn_WaitForDevices");
            Find<TextBox>("txtFirmFile").Text = WriteFirmware(4096);

            Click("btnProgramAll");

            Assert.Equal(new[]
            {
                "Uploading file to: MAC: 00123456789a , Boot Ver: 1.2 Firmware Ver:3.4", "Upload Completed",
                "Uploading file to: MAC: 00123456789c , Boot Ver: 1.1 Firmware Ver:3.5", "Upload Completed"
            }, Rows("lstLog"));
            Assert.Equal("Completed Successfully", Find<Label>("lblStatus").Text);
            Assert.Equal(100, Find<ProgressBar>("progressBar1").Value);
        }

        [Fact]
        public void FirmwareUpdateErrorsAreLogged()
        {
            Click("btn_WaitForDevices");

            // An empty path makes the upload fail for each of the two listed boards.
            Find<TextBox>("txtFirmFile").Text = "";
            Click("btnProgramAll");
            Assert.Equal(2, Rows("lstLog").Count(r => r == "Error Dll_UploadFirmware!"));

            // A zero-length file ends each upload with a nonzero error number; lines from the
            // first attempt stay in the log, so the counts filter by text.
            Find<TextBox>("txtFirmFile").Text = WriteFirmware(0);
            Click("btnProgramAll");
            Assert.Equal(2, Rows("lstLog").Count(r => r.StartsWith("Error during upload! Err. Num=") && r != "Error during upload! Err. Num=0"));
            Assert.Equal("Completed with Errors!", Find<Label>("lblStatus").Text);
        }

        [Fact]
        public void PingAnswersFromTheSelectedBoard()
        {
            Click("btn_WaitForDevices");
            // Row 0 is the board ending 9a.
            Find<ListBox>("lstDev").SelectedIndex = 0;

            Click("btnPingDevice");

            Assert.Equal(new[] { "Result:" }, Boxes);
        }

        [Fact]
        public void StartFirmwareLeavesTheBootloaderOfTheSelectedBoardOnly()
        {
            Click("btn_WaitForDevices");
            // Row 1 is the board ending 9c. Start Firmware shows Result, then the ping of this
            // board shows Error, and one of the uploads is logged as an error.
            Find<ListBox>("lstDev").SelectedIndex = 1;

            Click("btnStartFirmware");
            Click("btnPingDevice");
            Find<TextBox>("txtFirmFile").Text = WriteFirmware(512);
            Click("btnProgramAll");

            Assert.Equal(new[] { "Result:", "Error:" }, Boxes);
            Assert.Equal(new[] { "Upload Completed", "Error Dll_UploadFirmware!", "Upload Completed" }, Rows("lstLog").Where(r => !r.StartsWith("Uploading")));
        }

        [Fact]
        public void ResetClearsTheList()
        {
            Click("btn_WaitForDevices");
            Find<ListBox>("lstDev").SelectedIndex = 1;

            // Reset reports a Result box and empties the device list, so a new search is needed
            // before any board action.
            Click("btnReset");

            Assert.Equal(new[] { "Result:" }, Boxes);
            Assert.Empty(Rows("lstDev"));
        }

        [Fact]
        public void BoardActionsNeedASelectedRow()
        {
            Click("btn_WaitForDevices");

            // No row is selected after the search, so the ping shows Error.
            Click("btnPingDevice");

            Assert.Equal(new[] { "Error:" }, Boxes);
        }
    }
}
