/*
 * A Windows Forms front end for the CDll_LabBootloader library: it searches for devices, lists
 * those that answer, and then uploads a firmware file to every listed device or pings, resets or
 * starts the firmware on the selected one. A search fills lstDev and, for each row,
 * DeviceEnumMatch with that device's enumeration index; every later device call goes through that
 * table, so a search must run before any of them. Every library call is treated as failed when it
 * returns less than 1. All work runs on the UI thread, with group_main disabled meanwhile and
 * explicit Refresh calls to repaint.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
namespace Test__Dll_LabBootloader
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Product id that btn_WaitForDevices_Click resets and filters on; Form1_Load copies
        /// UpdaterProductId into it, so it is 0 until the form has loaded.
        /// </summary>
        int SpecificProductId;
        /** <summary>Variable to disambiguate wrong enumeration sequences.</summary>
         *
         * <remarks>
         * Sometimes, if UploadCOCO function is called while devices are connecting or
         * disconnecting, the first argument of Dll_UploadBootloader() may be wrong
         * because Dll_WaitDevices() was interpreted before a disconnection of a device
         * between the two calls.
         * </remarks>
         */
        int[] DeviceEnumMatch;
        /// <summary>Product id of the boards this updater is for.</summary>
        const int UpdaterProductId = 0x0015;
        /// <summary>Most devices one search can list, the size of DeviceEnumMatch.</summary>
        const int MaxDevices = 256;
        /// <summary>Timeout in ms passed to the library for each firmware upload.</summary>
        const uint FirmwareUploadTimeOut = 60000;
        /** <summary>trivial constructor</summary>
         */
        public Form1()
        {
            InitializeComponent();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // Allocated on Load, so the search handlers and Upload_File can only use it after the
            // form has loaded; its entries are written only by the searches, one per listed row.
            DeviceEnumMatch = new int[MaxDevices];
            SpecificProductId = UpdaterProductId;
            // Setting the string "5" selects the matching item, index 2; the search handlers read
            // Items[SelectedIndex], which needs a selection, and the DropDownList style keeps one
            // from then on.
            cbxSearchTime.SelectedItem = "5";
        }
        /** <summary>Looks for devices.</summary>
         */
        private void btnWaitForDevices_Click(object sender, EventArgs e)
        {
            // Unlike btn_WaitForDevices_Click, this search neither resets devices first nor checks
            // product ids, so every enumerated device that answers Dll_GetDeviceInfo gets a row.
            UInt32 DeviceNr;

            lstDev.Items.Clear();
            // Yellow marks a search in progress; Refresh paints it now, because the blocking call
            // below keeps the UI thread from repainting until it returns.
            lstDev.BackColor = Color.Yellow;
            lstDev.Refresh();
            group_main.Enabled = false;
            // The chosen item is in seconds and the library gets milliseconds: "5" becomes 5000.
            if (CDll_LabBootloader.Dll_WaitDevices(0, 1, Convert.ToUInt32(cbxSearchTime.Items[cbxSearchTime.SelectedIndex]) * 1000, out DeviceNr) < 1)
            {
                System.Windows.Forms.MessageBox.Show("Error Dll_WaitDevices!", "Error:", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                // On failure the list is left empty and white and the controls are enabled again
                // before returning.
                lstDev.BackColor = Color.White;
                group_main.Enabled = true;
                return;
            }

            lstDev.Items.Clear();
            lstDev.BackColor = Color.White;
            lstDev.Refresh();
            // Shows how many devices were enumerated, which can be more than the rows listed
            // below.
            lbl_ContatoreSchede.Text = "Discovered devices:" + Convert.ToString(DeviceNr);
            for (UInt32 i = 0; i < DeviceNr; i++)
            {
                UInt32 MAC_HH;
                UInt32 MAC_LL;
                UInt32 Version;
                // On failure the list is cleared but the loop goes on, so devices after this one
                // can still be listed, from row 0, each with its DeviceEnumMatch entry.
                if (CDll_LabBootloader.Dll_GetDeviceInfo(i, out MAC_HH, out MAC_LL, out Version) < 1)
                {

                    lstDev.Items.Clear();
                    System.Windows.Forms.MessageBox.Show("Error Dll_GetDeviceInfo!", "Error:", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
                else
                {
                    UInt32 Bootloader_Ver, Bootloader_Rel, Firmware_Ver, Firmware_Rel;

                    // Version packs four bytes, high to low: 0x01020304 gives Boot Ver 1.2 and
                    // Firmware Ver 3.4.
                    Bootloader_Ver = (Version & 0xff000000) >> 24;
                    Bootloader_Rel = (Version & 0xff0000) >> 16;
                    Firmware_Ver = (Version & 0xff00) >> 8;
                    Firmware_Rel = (Version & 0xff);

                    // Written at the current row count before Add, so the entry index equals the
                    // index of the row being added.
                    DeviceEnumMatch[lstDev.Items.Count] = (int)i;
                    // MAC_HH is padded to 4 hex digits and MAC_LL to 8: 0x12 and 0xABC give
                    // "001200000abc".
                    lstDev.Items.Add("MAC: " + Convert.ToString(MAC_HH, 16).PadLeft(4, '0') + Convert.ToString(MAC_LL, 16).PadLeft(8, '0') + " , Boot Ver: " + Convert.ToString(Bootloader_Ver) + "." + Convert.ToString(Bootloader_Rel) + " Firmware Ver:" + Convert.ToString(Firmware_Ver) + "." + Convert.ToString(Firmware_Rel));
                }
            }
            group_main.Enabled = true;
        }
        /// <summary>
        /// Uploads the file at FilePath to the device in list row par_DeviceListId, as bootloader
        /// or firmware, then polls the library until it reports a final status. Returns true only
        /// when a device was selected, the upload started and it ended in COMPLETED_OK; with
        /// par_ShowMsg false errors go to lstLog only.
        /// </summary>
        unsafe private Boolean Upload_File(Boolean par_IsBootloader, uint par_TimeOut, Boolean par_ShowMsg, int par_DeviceListId, byte* FilePath)
        {
            uint Status, UploadPerc, OperError;
            Boolean RetVal = true;

            progressBar1.Step = 1;
            // Turns the list row into the device's enumeration index. The rows and DeviceEnumMatch
            // must come from the same search. A row below 0 means that no device is selected.
            int IDX = par_DeviceListId >= 0 ? DeviceEnumMatch[par_DeviceListId] : -1;

            // A negative row skips the upload and takes the "not selected" branch below.
            if (IDX >= 0)
            {
                lstLog.Items.Add("Uploading file to: " + lstDev.Items[par_DeviceListId]);
                lstLog.Refresh();

                // The previous Enabled state is kept so it can be put back as it was, not simply
                // set to true.
                Boolean CurState = group_main.Enabled;
                group_main.Enabled = false;
                int UploadResult;

                if (par_IsBootloader)
                {
                    UploadResult = CDll_LabBootloader.Dll_UploadBootloader((uint)IDX, ref FilePath, par_TimeOut);
                }
                else
                {
                    UploadResult = CDll_LabBootloader.Dll_UploadFirmwareUsingPacket((uint)IDX, ref FilePath, par_TimeOut);
                }
                // A start failure skips the polling loop and Dll_WaitUploadTermination.
                if (UploadResult < 1)
                {
                    if (par_ShowMsg == true)
                    {
                        System.Windows.Forms.MessageBox.Show("Error Dll_UploadFirmware!", "Error:", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    }
                    {
                        lstLog.Items.Add("Error Dll_UploadFirmware!");

                        RetVal = false;
                    }
                }
                else
                {
                    // Polls every 100 ms until Status reaches the value of COMPLETED_OK or higher;
                    // a failed status call leaves the loop at once with RetVal false.
                    do
                    {
                        if (CDll_LabBootloader.Dll_CheckUploadStatus(out Status, out UploadPerc, out OperError) < 1)
                        {
                            if (par_ShowMsg == true)
                            {
                                System.Windows.Forms.MessageBox.Show("Error Dll_CheckUploadStatus!", "Error:", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                            }
                            {
                                lstLog.Items.Add("Error Dll_CheckUploadStatus!");
                                RetVal = false;
                            }
                            break;
                        }

                        // Each state only updates the label and bar; the outcome is decided after
                        // the loop.
                        switch (Status)
                        {
                            case (uint)CDll_LabBootloader.UploadStatus.IDLE:
                                lblStatus.Text = "Starting...";
                                break;

                            case (uint)CDll_LabBootloader.UploadStatus.START:
                                lblStatus.Text = "LOADING...";
                                break;

                            case (uint)CDll_LabBootloader.UploadStatus.MASS_ERASE:
                                lblStatus.Text = "ERASING FLASH...";
                                // The bar keeps its default range of 0 to 100, so Value accepts
                                // UploadPerc only within that range.
                                progressBar1.Value = (int)UploadPerc;
                                break;

                            case (uint)CDll_LabBootloader.UploadStatus.PROGRAM:
                                lblStatus.Text = "WRITING FLASH...";
                                progressBar1.Value = (int)UploadPerc;

                                break;

                            case (uint)CDll_LabBootloader.UploadStatus.COMPLETED_OK:
                                lblStatus.Text = "Completed Successfully";
                                progressBar1.Value = 100;
                                break;

                            case (uint)CDll_LabBootloader.UploadStatus.COMPLETED_ERR:
                                lblStatus.Text = "Completed with Errors!";
                                progressBar1.Value = 0;
                                // On errors the bar drops to 0 and turns red.
                                progressBar1.BackColor = Color.Red;
                                break;

                            default:
                                if (par_ShowMsg == true)
                                {
                                    System.Windows.Forms.MessageBox.Show("Dll_CheckUploadStatus reported status <<UNKNOWN>>...why?!", "Error:", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                }
                                lstLog.Items.Add("Dll_CheckUploadStatus reported status <<UNKNOWN>>...why?!");
                                RetVal = false;
                                break;
                        }
                        // These repaints and the sleep are the only updates the user sees, since
                        // the loop blocks the UI thread.
                        lblStatus.Refresh();
                        progressBar1.Refresh();
                        Thread.Sleep(100);

                    } while (Status < (uint)CDll_LabBootloader.UploadStatus.COMPLETED_OK);

                    // Only COMPLETED_OK leaves RetVal as it was; any other final status makes it
                    // false.
                    switch (Status)
                    {
                        case (uint)CDll_LabBootloader.UploadStatus.COMPLETED_ERR:
                            if (par_ShowMsg == true)
                            {
                                System.Windows.Forms.MessageBox.Show("Error during upload! Err. Num=" + Convert.ToString(OperError), "Error:", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                            }
                            lstLog.Items.Add("Error during upload! Err. Num=" + Convert.ToString(OperError));
                            RetVal = false;
                            break;

                        case (uint)CDll_LabBootloader.UploadStatus.COMPLETED_OK:
                            break;

                        default:
                            RetVal = false;
                            break;
                    }

                    // Called only after an upload has started; its result is not checked.
                    CDll_LabBootloader.Dll_WaitUploadTermination(out OperError, 1000);
                }
                // Logged after any upload attempt, successful or not.
                lstLog.Items.Add("Upload Completed");

                // When the caller had already disabled the group, it stays disabled.
                group_main.Enabled = CurState;
            }
            else
            {
                // Reached when par_DeviceListId is negative.
                if (par_ShowMsg == true)
                {
                    System.Windows.Forms.MessageBox.Show("Target device not selected!", "Error:", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
                lstLog.Items.Add("Target device not selected!");
                RetVal = false;
            }
            return RetVal;
        }

        private void btnPingDevice_Click(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, so this check also guards the
            // DeviceEnumMatch lookup.
            if (this.lstDev.SelectedIndex >= 0)
            {
                group_main.Enabled = false;
                // The list row is turned into the device index through DeviceEnumMatch, as in
                // Upload_File, and the same holds for reset and exit.
                if (CDll_LabBootloader.Dll_PingDevice((uint)DeviceEnumMatch[this.lstDev.SelectedIndex]) > 0)
                {
                    System.Windows.Forms.MessageBox.Show("Device Ready!", "Result:", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("NO RELPY From Device!", "Error:", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
                group_main.Enabled = true;
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Target device not selected!", "Error:", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            if (this.lstDev.SelectedIndex >= 0)
            {
                group_main.Enabled = false;
                if (CDll_LabBootloader.Dll_ResetDevice((uint)DeviceEnumMatch[this.lstDev.SelectedIndex]) > 0)
                {
                    // After a reset the old rows are cleared, so none can be used until the next
                    // search.
                    lstDev.Items.Clear();
                    System.Windows.Forms.MessageBox.Show("Device Reset OK!", "Result:", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("NO RELPY From Device!", "Error:", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
                group_main.Enabled = true;
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Target device not selected!", "Error:", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        private void btnStartFirmware_Click(object sender, EventArgs e)
        {
            if (this.lstDev.SelectedIndex >= 0)
            {
                group_main.Enabled = false;
                // Asks the device to leave its bootloader; the list is kept as it is.
                if (CDll_LabBootloader.Dll_ExitBootloader((uint)DeviceEnumMatch[this.lstDev.SelectedIndex]) > 0)
                {
                    System.Windows.Forms.MessageBox.Show("Exit Bootloader OK!", "Result:", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("NO RELPY From Device!", "Error:", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
                group_main.Enabled = true;
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Target device not selected!", "Error:", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        private void cbxSearchTime_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The search wired to the "1 - Search for devices..." button: it resets all devices with
        /// SpecificProductId, waits for them, and lists only devices whose product id matches.
        /// </summary>
        unsafe private void btn_WaitForDevices_Click(object sender, EventArgs e)
        {
            UInt32 DeviceNr;

            lstDev.Items.Clear();
            lstDev.BackColor = Color.Yellow;
            lstDev.Refresh();

            group_main.Enabled = false;

            // Its result is not checked; the search below runs either way.
            CDll_LabBootloader.Dll_ResetAllDevices(1, (uint)SpecificProductId);
            
            if (CDll_LabBootloader.Dll_WaitDevices(0, 1, Convert.ToUInt32(cbxSearchTime.Items[cbxSearchTime.SelectedIndex]) * 1000, out DeviceNr) < 1)
            {
                System.Windows.Forms.MessageBox.Show("Error Dll_WaitDevices!", "Error:", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                lstDev.BackColor = Color.White;
                group_main.Enabled = true;

                return;
            }


            lstDev.Items.Clear();
            lstDev.BackColor = Color.White;
            lstDev.Refresh();
            lbl_ContatoreSchede.Text = "Discovered devices:" + Convert.ToString(DeviceNr);

            for (UInt32 i = 0; i < DeviceNr; i++)
            {
                UInt32 MAC_HH;
                UInt32 MAC_LL;
                UInt32 Version;
                UInt32 ProductId;
                UInt32 FirmwareSpecificationVersion;

                // Devices whose product id cannot be read are skipped without a message.
                if (CDll_LabBootloader.Dll_GetDeviceProductId(i, out FirmwareSpecificationVersion, out ProductId) >= 1)
                {
                    if (ProductId == this.SpecificProductId)
                    {

                        if (CDll_LabBootloader.Dll_GetDeviceInfo(i, out MAC_HH, out MAC_LL, out Version) < 1)
                        {

                            // As in btnWaitForDevices_Click, matching devices after this one are
                            // listed again from row 0.
                            lstDev.Items.Clear();
                            System.Windows.Forms.MessageBox.Show("Error Dll_GetDeviceInfo!", "Error:", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        }
                        else
                        {
                            UInt32 Bootloader_Ver, Bootloader_Rel, Firmware_Ver, Firmware_Rel;

                            Bootloader_Ver = (Version & 0xff000000) >> 24;
                            Bootloader_Rel = (Version & 0xff0000) >> 16;
                            Firmware_Ver = (Version & 0xff00) >> 8;
                            Firmware_Rel = (Version & 0xff);

                            // Skipped devices make rows and indices differ: if device 0 has
                            // another product id and device 1 matches, row 0 maps to index 1.
                            DeviceEnumMatch[lstDev.Items.Count] = (int)i;
                            lstDev.Items.Add("MAC: " + Convert.ToString(MAC_HH, 16).PadLeft(4, '0') + Convert.ToString(MAC_LL, 16).PadLeft(8, '0') + " , Boot Ver: " + Convert.ToString(Bootloader_Ver) + "." + Convert.ToString(Bootloader_Rel) + " Firmware Ver:" + Convert.ToString(Firmware_Ver) + "." + Convert.ToString(Firmware_Rel));
                        }
                    }
                }
            }

            group_main.Enabled = true;
        }

        private void btnSelectFile_Click(object sender, EventArgs e)
        {
            // The dialog is disposed on leaving the block; Cancel leaves the current path
            // unchanged.
            using (OpenFileDialog dlgFirmFile = new OpenFileDialog())
            {
                if (dlgFirmFile.ShowDialog() == DialogResult.OK)
                {
                    txtFirmFile.Text = dlgFirmFile.FileName;
                }
            }
        }

        /// <summary>
        /// Uploads the file in txtFirmFile as firmware to every listed device, one after the other.
        /// Each result is shown in lstLog only.
        /// </summary>
        unsafe private void btnProgramAll_Click_1(object sender, EventArgs e)
        {
            // The library takes the path as a NUL-terminated byte string, pinned for all the uploads.
            byte[] FilePath = System.Text.Encoding.Default.GetBytes(txtFirmFile.Text + "\0");

            fixed (byte* pFilePath = FilePath)
            {
                for (int row = 0; row < lstDev.Items.Count; row++)
                {
                    // Every row gets its upload even when an earlier one fails, since the result
                    // is ignored and messages are off.
                    Upload_File(false, FirmwareUploadTimeOut, false, row, pFilePath);
                }
            }
        }
    }
}
