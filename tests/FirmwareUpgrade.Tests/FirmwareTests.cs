/*
 * Tests encrypted firmware packages from building to flashing. MakePackage encrypts a seeded
 * random image whose last two bytes hold the version. The tests pass these packages to
 * AESEncryptor.DecryptFile directly, or to the main window through Load. They then check the shown
 * path and version, the version history and what a restart brings back. They also check the flash
 * run over the port served by LiftStub, the notices for a wrong key or no package, and the Intel
 * HEX listing built by FileClass.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Encryptor;
using FWUpgradeLib;
using Xunit;

namespace FirmwareUpgrade.Tests
{
    public class FirmwareTests
    {
        /// <summary>
        /// Makes an encrypted package as the README does with openssl: AES-CBC, PKCS7, the key's
        /// UTF-8 bytes, IV = its first 16 bytes. The image ends with its version, major then minor.
        /// </summary>
        static string MakePackage(string dir, string name, byte major, byte minor, int length, string key = CONST.DESKeyString)
        {
            // Seeding Random with the length makes the bytes repeatable for a given length, so the
            // 1001 and 2003 byte packages differ and reruns build the same images.
            byte[] image = new byte[length];
            new Random(length).NextBytes(image);
            // For length 1001, index 999 takes the major and index 1000 the minor number; with 1
            // and 2 the window is expected to show V1.2.
            image[length - 2] = major;
            image[length - 1] = minor;
            // The key string's UTF-8 bytes are the AES key and their first 16 are the IV;
            // AnotherKey-12345 has 16 ASCII characters, so it gives a 128-bit key that is also its
            // own IV.
            byte[] keyBytes = Encoding.UTF8.GetBytes(key);
            using (Aes aes = Aes.Create())
            using (ICryptoTransform encryptor = aes.CreateEncryptor(keyBytes, keyBytes.Take(16).ToArray()))
            {
                string path = Path.Combine(dir, name);
                // Aes.Create defaults to CBC with PKCS7 padding, so a 1001-byte image encrypts to
                // 1008 bytes, the next multiple of 16.
                File.WriteAllBytes(path, encryptor.TransformFinalBlock(image, 0, image.Length));
                return path;
            }
        }

        static void Load(MainFrm frm, string package)
        {
            // The chooser is set up around the press, so the file dialog that LoadBinbutton opens
            // is answered with package.
            using (new Modals(Modals.ChooseFile(package)))
            {
                frm.Press("LoadBinbutton");
            }
        }

        [Fact]
        public void DecryptFileGivesTheImageBackAndRefusesAnotherKey()
        {
            // A Guid-named directory keeps each run's package and output apart from other runs.
            string dir = Path.Combine(Path.GetTempPath(), "fwu-aes-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string package = MakePackage(dir, "fwEncryptor.Bin", 1, 2, 1001);

            Assert.True(AESEncryptor.DecryptFile(package, Path.Combine(dir, "fw.Bin"), CONST.DESKeyString));
            byte[] image = File.ReadAllBytes(Path.Combine(dir, "fw.Bin"));
            // Getting 1001 bytes back, not 1008, shows the padding was removed.
            Assert.Equal(1001, image.Length);
            // Skip(999) leaves the last two bytes, the version 1, 2 written by MakePackage.
            Assert.Equal(new byte[] { 1, 2 }, image.Skip(999));

            // A package made with another key must be refused without leaving a partial output
            // file behind.
            Assert.False(AESEncryptor.DecryptFile(package, Path.Combine(dir, "other.Bin"), "AnotherKey-12345"));
            Assert.False(File.Exists(Path.Combine(dir, "other.Bin")));
            // A missing input file gives false as well, not an exception.
            Assert.False(AESEncryptor.DecryptFile(Path.Combine(dir, "missing.Bin"), Path.Combine(dir, "other.Bin"), CONST.DESKeyString));
        }

        [Fact]
        public void LoadedPackagesAreListedChosenAgainAndBackAfterARestart()
        {
            Ui.Run(work =>
            {
                // The two packages differ in version and length, so the fw array length tells
                // which one is loaded: 1001 for V1.2, 2003 for V1.3.
                string first = MakePackage(work, "fw12Encryptor.Bin", 1, 2, 1001);
                string second = MakePackage(work, "fw13Encryptor.Bin", 1, 3, 2003);
                MainFrm frm = Ui.Start();

                Load(frm, first);
                Assert.Equal(first, frm.Get<TextBox>("textBox1").Text);
                Assert.Equal("V1.2", frm.Get<TextBox>("textBox2").Text);
                Load(frm, second);
                Assert.Equal("V1.3", frm.Get<TextBox>("textBox2").Text);
                // fw holds the decrypted image, so its length is 2003 and not the padded 2016.
                Assert.Equal(2003, frm.Get<byte[]>("fw").Length);
                ComboBox history = frm.Get<ComboBox>("FWListComboBox");
                // The history lists versions in the order they were loaded.
                Assert.Equal(new object[] { "V1.2", "V1.3" }, history.Items.Cast<object>());

                // Picking a history entry reloads that package, so path, version and image all
                // switch back to the first one.
                history.SelectedIndex = 0;
                Assert.Equal(first, frm.Get<TextBox>("textBox1").Text);
                Assert.Equal("V1.2", frm.Get<TextBox>("textBox2").Text);
                Assert.Equal(1001, frm.Get<byte[]>("fw").Length);
                frm.Close();

                // A new window must restore the package chosen last, here the first one picked
                // from the history, not the last one loaded.
                MainFrm restarted = Ui.Start();
                Assert.Equal(first, restarted.Get<TextBox>("textBox1").Text);
                Assert.Equal("V1.2", restarted.Get<TextBox>("textBox2").Text);
                Assert.Equal(1001, restarted.Get<byte[]>("fw").Length);
            });
        }

        [Fact]
        public void PackageOfAnotherKeyShowsTheDecryptionNotice()
        {
            Ui.Run(work =>
            {
                string package = MakePackage(work, "badEncryptor.Bin", 1, 2, 1001, "AnotherKey-12345");
                MainFrm frm = Ui.Start();
                // MessageBoxEX notices are closed and every other dialog is answered as the file
                // chooser, so the failed load runs to its end.
                using (Modals modals = new Modals(form =>
                {
                    if (form is MessageBoxEX)
                        form.Close();
                    else
                        Modals.ChooseFile(package)(form);
                }))
                {
                    frm.Press("LoadBinbutton");
                    // Pumping for 300 ms lets a notice raised after the press be shown and
                    // recorded before the check.
                    Ui.Pump(300);
                    Assert.Contains(modals.Texts, t => t.Contains("固件解密失败"));
                }
                // A refused package leaves the version box empty and the window open.
                Assert.Equal("", frm.Get<TextBox>("textBox2").Text);
                Assert.True(frm.Visible);
            });
        }

        [Fact]
        public void FlashSendsTheImageToTheStandIn()
        {
            using (LiftStub stub = new LiftStub())
            {
                Ui.Run(work =>
                {
                    MainFrm frm = DeviceTests.StartOnPort(stub.PortPath);
                    Load(frm, MakePackage(work, "fwEncryptor.Bin", 1, 3, 1001));

                    using (Modals modals = new Modals())
                    {
                        frm.Press("button9");
                        // The transfer runs over the serial port, so the wait for the result
                        // message allows up to 30 seconds.
                        Ui.WaitFor(() => modals.Texts.Count > 0, "the result message", 30000);
                        Assert.Contains("Firmware download success", modals.Texts[0]);
                    }
                    // A short pump lets the window apply its last progress and button updates
                    // before they are read.
                    Ui.Pump(200);

                    ProgressBar progress = frm.Get<ProgressBar>("progressBar1");
                    // Maximum and Value both equal the 1001-byte image length, so the bar counts
                    // bytes sent.
                    Assert.Equal(1001, progress.Maximum);
                    Assert.Equal(1001, progress.Value);
                    // 896 is 7 × 128, and 896 + 108 = 1004, the length that the next line expects
                    // LiftStub to confirm.
                    Assert.True(stub.Printed("firmware 90: 108 bytes at address 896"));
                    Assert.True(stub.Printed("firmware 92: length 1004 ok"));
                    Assert.True(stub.Printed("ok, CRC") && !stub.Printed("bad"));
                    Assert.True(stub.Printed("the firmware is complete"));
                    // Both buttons are expected to be enabled again once the flash ends.
                    Assert.True(frm.Get<Button>("button9").Enabled);
                    Assert.True(frm.Get<Button>("LoadBinbutton").Enabled);
                });
            }
        }

        [Fact]
        public void HexListingMergesDataRunsAndWritesShortAndLastOnes()
        {
            Ui.Run(work =>
            {
                // The records are: four data bytes at 0000, an extended linear address record for
                // 0800, two 2-byte data records at 0000 and 0002, and the end record.
                File.WriteAllLines("fw.hex", new[] { ":0400000001020304F2", ":020000040800F2", ":02000000AABB99", ":02000200CCDD53", ":00000001FF" });
                RichTextBox raw = new RichTextBox(), merged = new RichTextBox();
                new FileClass().ReadHexFile("fw.hex", raw, merged);
                // The raw box shows all five input lines.
                Assert.Equal(5, raw.Lines.Count(l => l != ""));
                // The contiguous records at 0000 and 0002 merge into one 4-byte run, AABBCCDD. The
                // address and end records are copied with their checksums. The data runs are
                // written without one.
                Assert.Equal(new[] { ":0400000001020304", ":020000040800F2", ":04000000AABBCCDD", ":00000001FF" }, merged.Lines.Where(l => l != ""));
            });
        }

        [Fact]
        public void FlashWithoutPackageShowsTheImportNotice()
        {
            using (LiftStub stub = new LiftStub())
            {
                Ui.Run(work =>
                {
                    MainFrm frm = Ui.Start();
                    frm.Get<ComboBox>("comboBox1").Text = stub.PortPath;
                    using (Modals modals = new Modals())
                    {
                        frm.Press("button9");
                        // With no package loaded, the flash button shows the import notice instead
                        // of sending.
                        Assert.Contains(modals.Texts, t => t.Contains("请先加载固件！"));
                    }
                    // No firmware line from LiftStub shows that nothing reached the port.
                    Assert.False(stub.Printed("firmware"));
                });
            }
        }
    }
}
