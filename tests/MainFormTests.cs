/*
 * Tests MainForm end to end inside one process. Each test builds a form, finds controls by name
 * and menu items by private field through reflection, then checks box text, colours, files on
 * disk, saved settings or the clipboard. A modal window is answered by a polling WinForms timer
 * that is set up before the click that opens it, because that click does not return until the
 * window closes. Translation is triggered by selecting the Output tab, and Generated strips echoed
 * source lines so assertions see only produced lines. Three tests write the shared settings
 * object, and the clipboard is shared too, which is why the assembly attribute makes the tests run
 * one at a time.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AACclient.Tests
{
    /// <summary>
    /// Each test drives MainForm the way the program does: controls are found by name, menu items
    /// are clicked with PerformClick, and selecting the Output tab translates the source.
    /// </summary>
    public class MainFormTests
    {
        /// <summary>
        /// Reaches the generated settings class by name in MainForm's assembly and reads its static
        /// Default property, so the tests write and read the same values the form is expected to
        /// pick up at start and save on close.
        /// </summary>
        private static ApplicationSettingsBase Settings
        {
            get
            {
                // Assembly.GetType returns null for an unknown name, so a renamed settings class
                // makes the next line throw a NullReferenceException rather than fail an
                // assertion.
                Type settingsType = typeof(MainForm).Assembly.GetType("AACclient.Properties.Settings");
                return (ApplicationSettingsBase)settingsType.GetProperty("Default").GetValue(null);
            }
        }

        /// <summary>
        /// Searching all children finds controls nested inside tab pages and panels. Taking index 0
        /// keeps the first match, and a name with no match throws IndexOutOfRangeException.
        /// </summary>
        private static T Find<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Menu items are components, not controls, so Controls.Find cannot see them. They are read
        /// from MainForm's private instance field of that name instead, and a wrong name makes
        /// GetField return null and the call throw.
        /// </summary>
        private static ToolStripMenuItem Item(Form form, string name)
        {
            return (ToolStripMenuItem)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>
        /// Sends the key down and up to the Source box, as typing it there does.
        /// </summary>
        private static void PressKey(MainForm form, RichTextBox source, Keys key)
        {
            // Calls the private KeyDown handler, then KeyUp, each with its own KeyEventArgs, so a
            // Handled flag set in KeyDown does not carry over. No window message is sent, so only
            // what the handlers themselves do to text and selection is exercised, not the box's
            // default key handling.
            foreach (string handler in new[] { "rtxSource_KeyDown", "rtxSource_KeyUp" })
                typeof(MainForm).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { source, new KeyEventArgs(key) });
        }

        /// <summary>
        /// A modal window blocks the click that opens it, so a timer answers it once it shows.
        /// </summary>
        private static void AnswerWhenShown(string title, Action<Form> answer)
        {
            // This is the WinForms timer, so its Tick runs on the UI thread and keeps firing while
            // a modal window's message loop is running.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                // Matches on the exact window title and only visible forms, so a hidden form with
                // the same title is skipped.
                Form window = Application.OpenForms.Cast<Form>().FirstOrDefault(open => open.Visible && open.Text == title);
                if (window != null)
                {
                    // Disposed before answering because answer may open another modal window whose
                    // message loop would fire this timer again. For example, the Set Tabs answer
                    // presses OK, which shows a message box, and a live timer would find Set Tabs
                    // again and run the answer a second time.
                    timer.Dispose();
                    answer(window);
                }
            };
            // Started before the caller's click. If no window with the title ever shows, the timer
            // keeps ticking every 100 ms.
            timer.Start();
        }

        /// <summary>
        /// Under Mono a file dialog is a Form with an editable ComboBox for the name. allFiles picks
        /// the second filter, All files.
        /// </summary>
        private static void AnswerFileDialog(string title, string fileName, bool allFiles = false)
        {
            // Fills the dialog found by title. Each Single call throws unless exactly one control
            // matches, so a change in the dialog layout fails loudly.
            AnswerWhenShown(title, dialog =>
            {
                // The filter box is told apart as the drop-down list with exactly two entries.
                // Index 1 is the second filter.
                if (allFiles)
                    dialog.Controls.OfType<ComboBox>().Single(box => box.DropDownStyle == ComboBoxStyle.DropDownList && box.Items.Count == 2).SelectedIndex = 1;
                // The name box is the only editable combo box, so setting its Text types the file
                // name.
                dialog.Controls.OfType<ComboBox>().Single(box => box.DropDownStyle == ComboBoxStyle.DropDown).Text = fileName;
                // Clicking whichever of Open or Save the dialog shows accepts the name.
                dialog.Controls.OfType<Button>().Single(button => button.Text == "Open" || button.Text == "Save").PerformClick();
            });
        }

        private static string NewFolder()
        {
            // A random name under the temp folder gives each test its own empty folder. The folder
            // is left in place afterwards.
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        }

        /// <summary>
        /// Puts the source on the Source tab, selects the Output tab and returns the output lines.
        /// </summary>
        private static string[] Translate(MainForm form, params string[] sourceLines)
        {
            // Lines are joined with a bare newline. Setting SelectedIndex to 1 fires the tab
            // change that translates, so the Output box is filled before its Lines are read.
            Find<RichTextBox>(form, "rtxSource").Text = string.Join("\n", sourceLines);
            Find<TabControl>(form, "tabControl1").SelectedIndex = 1;
            return Find<RichTextBox>(form, "rtxOutput").Lines;
        }

        /// <summary>
        /// Overload that builds, shows and disposes its own form. Lines returns a fresh array, so
        /// the result is still usable after the form is gone.
        /// </summary>
        private static string[] Translate(params string[] sourceLines)
        {
            using (MainForm form = new MainForm())
            {
                form.Show();
                return Translate(form, sourceLines);
            }
        }

        /// <summary>
        /// The output lines that are not echoed source lines.
        /// </summary>
        private static string[] Generated(string[] output)
        {
            // Drops lines starting with two quotes and empty lines. Plain assembly such as "DAT
            // org 0" and single-quote comments such as "' Auto generated..." are kept, as the
            // expected lists show.
            return output.Where(line => !line.StartsWith("''") && line != "").ToArray();
        }

        [Fact]
        public void StartOpensTabsAndMenusAtTheSavedPositionAndSize()
        {
            // Written before the form is built, so the assertions below only pass if the
            // constructor or Show applies them.
            Settings["mainFormLocation"] = new Point(40, 30);
            Settings["mainFormSize"] = new Size(650, 520);
            using (MainForm form = new MainForm())
            {
                form.Show();
                Assert.Equal(new Point(40, 30), form.Location);
                Assert.Equal(new Size(650, 520), form.Size);
                TabControl tabs = Find<TabControl>(form, "tabControl1");
                // Trim allows padding spaces around the tab captions.
                Assert.Equal(new[] { "Source", "Output" }, tabs.TabPages.Cast<TabPage>().Select(page => page.Text.Trim()));
                Assert.Equal(new[] { "File", "Edit", "Help" }, form.MainMenuStrip.Items.Cast<ToolStripItem>().Select(item => item.Text));
            }
        }

        [Fact]
        public void OutputTabTranslatesEachStatementAndShowsErrorsInRed()
        {
            using (MainForm form = new MainForm())
            {
                form.Show();
                // The source mixes one plain assembly line with statements of every block kind.
                // The "x =" statement has no right operand and should yield an error line rather
                // than code.
                string[] output = Translate(form,
                    "DAT org 0",
                    "'' array buf [ 4 ]",
                    "'' declaresub f ( a )",
                    "'' x = 5",
                    "'' if x == 1",
                    "'' y = 2",
                    "'' else",
                    "'' y = 3",
                    "'' endif",
                    "'' loop",
                    "'' x += 1",
                    "'' exitif x > 9",
                    "'' endloop",
                    "'' case x",
                    "'' is 1",
                    "'' y = 1",
                    "'' otherwise",
                    "'' y = 2",
                    "'' endcase",
                    "'' buf [ 2 ] = x",
                    "'' f ( y )",
                    "'' x =",
                    "'' finishcodesection");
                // Labels are numbered in the order blocks open. The if takes aac1 for else and
                // aac2 for endif, and the loop takes aac3 for its top and aac4 for its exit. The
                // case takes aac5 for its end before aac6 for its next arm. Declarations yield no
                // code, only the reserve lines at the end, and every "res 1" and "res 4" comes
                // from a use or declaration above.
                Assert.Equal(new[]
                {
                    "DAT org 0",
                    "              mov       x, #5",
                    "              cmp       x, #1                   wc,wz",
                    "        if_ne jmp       #aac1",
                    "              mov       y, #2",
                    "              jmp       #aac2",
                    "aac1",
                    "              mov       y, #3",
                    "aac2",
                    "aac3",
                    "              add       x, #1",
                    "              cmp       x, #9                   wc,wz",
                    "        if_a  jmp       #aac4",
                    "              jmp       #aac3",
                    "aac4",
                    "              cmp       x, #1                   wz,wc",
                    "        if_ne jmp       #aac6",
                    "              mov       y, #1",
                    "              jmp       #aac5",
                    "aac6",
                    "              mov       y, #2",
                    "aac5",
                    "              mov       buf+2, x",
                    "              mov       f_a, y",
                    "              call      #f",
                    "=========== missing right operand =======================",
                    "'",
                    "' Auto generated subroutine parameters.....",
                    "'",
                    "f_result                  res       1",
                    "f_a                       res       1",
                    "'",
                    "' Auto generated variable allocation.....",
                    "'",
                    "x                         res       1",
                    "y                         res       1",
                    "'",
                    "' Auto generated array allocation.....",
                    "'",
                    "buf                       res       4  ' size is from array declaration",
                }, Generated(output));

                RichTextBox outputBox = Find<RichTextBox>(form, "rtxOutput");
                // Selects the first character of the error line to read its colour.
                outputBox.Select(outputBox.Text.IndexOf("=========== missing"), 1);
                // Compared through ToArgb because Color equality also compares names, so Red read
                // back from the box might not equal Color.Red.
                Assert.Equal(Color.Red.ToArgb(), outputBox.SelectionColor.ToArgb());
                outputBox.Select(outputBox.Text.IndexOf("DAT"), 1);
                Assert.Equal(Color.Black.ToArgb(), outputBox.SelectionColor.ToArgb());
            }
        }

        [Fact]
        public void SecondCaseBlockAtTheSameDepthIsAccepted()
        {
            // The same case block twice at the same depth.
            string[] block = { "'' case x", "'' is 1", "'' y = 1", "'' otherwise", "'' y = 2", "'' endcase" };
            // Skip(7) drops the first block's seven generated lines, so only the second block is
            // checked. It gets its own labels, aac4 for its end and aac5 for its next arm, in the
            // same end-then-arm order as the long test.
            string[] output = Generated(Translate(block.Concat(block).ToArray()));
            Assert.Equal(new[]
            {
                "              cmp       x, #1                   wz,wc",
                "        if_ne jmp       #aac5",
                "              mov       y, #1",
                "              jmp       #aac4",
                "aac5",
                "              mov       y, #2",
                "aac4",
            }, output.Skip(7));
        }

        [Fact]
        public void InnerCaseGivesTheOuterArmsTheirRegisterBack()
        {
            // The outer case switches on x and the inner on y. After the inner endcase, the outer
            // arm "is 3" must compare x again.
            string[] output = Generated(Translate("'' case x", "'' is 1", "'' case y", "'' is 2", "'' otherwise", "'' endcase", "'' is 3", "'' otherwise", "'' endcase"));
            // Index 8 is the outer arm's first line. It carries the outer arm label aac2 and
            // compares x, not y.
            Assert.Equal("aac2          cmp       x, #3                   wz,wc", output[8]);
        }

        [Fact]
        public void LabelsGoOnTheFirstGeneratedLineOnly()
        {
            // "top" and "next" are labels before statements. "* p" reads through a pointer, which
            // takes several generated lines.
            string[] output = Generated(Translate("'' declaresub f ( )", "'' top x = f ( )", "'' next x = * p"));
            // Each label appears once, on the first line its statement yields. The indirect read
            // patches the source field of the line labelled aac1 with movs, with a nop between.
            Assert.Equal(new[]
            {
                "top           call      #f",
                "              mov       x, f_result",
                "next          movs      aac1, p",
                "              nop       ' required for next inst to work}",
                "aac1          mov       x, 0-0",
            }, output);
        }

        [Fact]
        public void CallsWithEmptyParenthesesCallWithoutErrors()
        {
            // A void sub call yields only the call, while a call used as a value also moves
            // f_result into x. Neither empty argument list yields a parameter move or an error.
            string[] output = Generated(Translate("'' declaresub void g ( )", "'' declaresub f ( )", "'' g ( )", "'' x = f ( )"));
            Assert.Equal(new[]
            {
                "              call      #g",
                "              call      #f",
                "              mov       x, f_result",
            }, output);
        }

        [Fact]
        public void SignedAndArrayNamesIgnoreCase()
        {
            // "S" is declared signed and used as "s", and "Buf" and "buf" are declared as two
            // arrays.
            string[] output = Generated(Translate("'' signed S", "'' s += 1", "'' if s < 0", "'' endif", "'' array Buf [ 2 ] , buf [ 3 ]"));
            // adds and cmps instead of add and cmp show that s is treated as signed despite the
            // different case.
            Assert.Equal("              adds      s, #1", output[0]);
            Assert.Equal("              cmps      s, #0                   wc,wz", output[1]);
            // The second array name counts as a duplicate of the first.
            Assert.Equal("=========== duplicate array declaration =================", output.Last());
        }

        [Fact]
        public void ClearScreenEmptiesTheSource()
        {
            using (MainForm form = new MainForm())
            {
                Find<RichTextBox>(form, "rtxSource").Text = "'' x = 1";
                // This menu item's field name ends in 2. The form is never shown here.
                Item(form, "clearScreenToolStripMenuItem2").PerformClick();
                Assert.Equal("", Find<RichTextBox>(form, "rtxSource").Text);
            }
        }

        [Fact]
        public void OpenReadsTheChosenFileAndEnablesWriteAndRefresh()
        {
            string fileName = Path.Combine(NewFolder(), "open-aac.spin");
            File.WriteAllLines(fileName, new[] { "DAT org 0", "'' x = 1" });
            using (MainForm form = new MainForm())
            {
                form.Show();
                // The answer is queued before the click that opens the modal Open dialog.
                AnswerFileDialog("Open", fileName);
                Item(form, "openToolStripMenuItem").PerformClick();
                // File.WriteAllLines ends the file with a newline, so the loaded box has an empty
                // last line.
                Assert.Equal(new[] { "DAT org 0", "'' x = 1", "" }, Find<RichTextBox>(form, "rtxSource").Lines);
                Assert.True(Item(form, "refreshToolStripMenuItem").Enabled);
                Assert.True(Item(form, "writeToolStripMenuItem").Enabled);
            }
        }

        [Fact]
        public void RefreshReadsTheSourceFileAgain()
        {
            string fileName = Path.Combine(NewFolder(), "refresh-aac.spin");
            File.WriteAllLines(fileName, new[] { "DAT org 0" });
            using (MainForm form = new MainForm())
            {
                form.Show();
                AnswerFileDialog("Open", fileName);
                Item(form, "openToolStripMenuItem").PerformClick();
                // The file is changed on disk after it was opened, so the box only shows the new
                // line if Refresh reads the file again.
                File.WriteAllLines(fileName, new[] { "DAT org 0", "'' x = 1" });
                // The click goes to refreshToolStripMenuItem1, while the Open test checks that
                // refreshToolStripMenuItem is enabled.
                Item(form, "refreshToolStripMenuItem1").PerformClick();
                Assert.Equal(new[] { "DAT org 0", "'' x = 1", "" }, Find<RichTextBox>(form, "rtxSource").Lines);
            }
        }

        [Fact]
        public void WriteOnTheSourceTabSavesUnderAnAacName()
        {
            string folder = NewFolder();
            using (MainForm form = new MainForm())
            {
                form.Show();
                // The write happens while the Source tab is selected.
                Find<RichTextBox>(form, "rtxSource").Text = "DAT org 0\n'' x = 1";
                AnswerFileDialog("Save As", Path.Combine(folder, "name.spin"));
                Item(form, "writeToolStripMenuItem").PerformClick();

                // With All files chosen, a name without extension gets the default one.
                AnswerFileDialog("Save As", Path.Combine(folder, "plain"), allFiles: true);
                Item(form, "writeToolStripMenuItem").PerformClick();
            }
            // Checked after the form is disposed. The chosen "name.spin" is saved as
            // "name-aac.spin", and no file is written under the chosen name.
            Assert.Equal(new[] { "DAT org 0", "'' x = 1" }, File.ReadAllLines(Path.Combine(folder, "name-aac.spin")));
            Assert.False(File.Exists(Path.Combine(folder, "name.spin")));
            Assert.True(File.Exists(Path.Combine(folder, "plain-aac.spin")));
        }

        [Fact]
        public void WriteOnTheOutputTabSavesTheTranslation()
        {
            string fileName = Path.Combine(NewFolder(), "name.spin");
            using (MainForm form = new MainForm())
            {
                form.Show();
                // The returned lines are what the saved file must match.
                string[] output = Translate(form, "DAT org 0", "'' x = 1");
                // A mouse click on the tab raises Click; selecting it by index does not.
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Find<TabControl>(form, "tabControl1"), new object[] { EventArgs.Empty });
                AnswerFileDialog("Save As", fileName);
                Item(form, "writeToolStripMenuItem").PerformClick();
                // ReadAllLines of the saved file must equal the Output box lines one for one.
                Assert.Equal(output, File.ReadAllLines(fileName));
            }
        }

        [Fact]
        public void EnableEditingUnlocksTheBoxesAndEditMenus()
        {
            using (MainForm form = new MainForm())
            {
                ToolStripMenuItem enableEditing = Item(form, "enableEditingToolStripMenuItem");
                // One click unlocks both boxes and enables the two edit items.
                enableEditing.PerformClick();
                Assert.False(Find<RichTextBox>(form, "rtxSource").ReadOnly);
                Assert.False(Find<RichTextBox>(form, "rtxOutput").ReadOnly);
                Assert.True(Item(form, "setTabsToolStripMenuItem").Enabled);
                Assert.True(Item(form, "shortcutKeysToolStripMenuItem").Enabled);

                // A second click locks the source again and disables the items. Output's read-only
                // state is not checked here.
                enableEditing.PerformClick();
                Assert.True(Find<RichTextBox>(form, "rtxSource").ReadOnly);
                Assert.False(Item(form, "setTabsToolStripMenuItem").Enabled);
                Assert.False(Item(form, "shortcutKeysToolStripMenuItem").Enabled);
            }
        }

        [Fact]
        public void SetTabsRefusesABadListAndTakesTheNextGoodOne()
        {
            using (MainForm form = new MainForm())
            {
                form.Show();
                Item(form, "enableEditingToolStripMenuItem").PerformClick();
                Form dialog = null;
                bool openAfterRefusal = false;
                // Everything inside runs from the timer while the modal Set Tabs dialog is open.
                AnswerWhenShown("Set Tabs", window =>
                {
                    dialog = window;
                    TextBox tabStops = Find<TextBox>(dialog, "tabStopTextBox");
                    // Not ascending, so the list should be refused.
                    tabStops.Text = "10 5 20";
                    // Queued before OK, because the refusal message is modal and would block the
                    // OK click below.
                    AnswerWhenShown("Value or sequence error", message => message.Close());
                    Find<Button>(dialog, "okButton").PerformClick();
                    // Records that the dialog stayed open after the refusal.
                    openAfterRefusal = dialog.Visible;
                    // An ascending list that should be accepted and close the dialog with OK.
                    tabStops.Text = "4 10 20";
                    Find<Button>(dialog, "okButton").PerformClick();
                });
                Item(form, "setTabsToolStripMenuItem").PerformClick();
                Assert.True(openAfterRefusal);
                // The test expects the dialog to be disposed by the time the menu click returns.
                Assert.True(dialog.IsDisposed);

                RichTextBox source = Find<RichTextBox>(form, "rtxSource");
                source.Focus();
                // From column 0 in the empty source, Tab must move to 4, the first of the new
                // stops.
                PressKey(form, source, Keys.Tab);
                Assert.Equal(4, source.SelectionStart);
            }
        }

        [Fact]
        public void EditorKeysMoveToTheNextTabStopAndToggleOverwrite()
        {
            // Set before the form is built, so these stops are the ones in force.
            Settings["StickyTabsString"] = "8 14 24 48";
            using (MainForm form = new MainForm())
            {
                form.Show();
                Item(form, "enableEditingToolStripMenuItem").PerformClick();
                RichTextBox source = Find<RichTextBox>(form, "rtxSource");
                source.Text = "ab";
                source.Focus();
                source.SelectionStart = 2;
                // The caret is at column 2, and Tab pads with six spaces to reach the stop at 8.
                PressKey(form, source, Keys.Tab);
                Assert.Equal("ab      ", source.Text);
                Assert.Equal(8, source.SelectionStart);

                source.SelectionStart = 0;
                // Overwrite mode shows as a one-character selection at the caret, and a second
                // Insert clears it.
                PressKey(form, source, Keys.Insert);
                Assert.Equal(1, source.SelectionLength);
                PressKey(form, source, Keys.Insert);
                Assert.Equal(0, source.SelectionLength);
            }
        }

        /// <summary>
        /// Shows the window the menu item opens, closes it, and shows it again.
        /// </summary>
        private static void AssertShowsAgainAfterClose<T>(string menuItemName) where T : Form
        {
            using (MainForm form = new MainForm())
            {
                form.Show();
                // Editing is enabled first, because the shortcut item is disabled otherwise, as
                // the edit test shows.
                Item(form, "enableEditingToolStripMenuItem").PerformClick();
                Item(form, menuItemName).PerformClick();
                // Single requires exactly one instance among open forms, so a second click must
                // reuse it, not open another.
                T window = Application.OpenForms.OfType<T>().Single();
                Assert.True(window.Visible);

                // Close goes through the form's FormClosing handler, which hides the window. The
                // window must therefore be hidden but not disposed.
                window.Close();
                Assert.False(window.Visible);
                Assert.False(window.IsDisposed);

                // The second click shows the same instance again.
                Item(form, menuItemName).PerformClick();
                Assert.True(window.Visible);
                window.Close();
            }
        }

        [Fact]
        public void ShortcutKeysShowAgainAfterClose()
        {
            AssertShowsAgainAfterClose<ShortcutForm>("shortcutKeysToolStripMenuItem");
        }

        [Fact]
        public void AboutShowsAgainAfterClose()
        {
            AssertShowsAgainAfterClose<AboutForm>("aboutToolStripMenuItem");
        }

        [Fact]
        public void ManualLiesBesideTheProgram()
        {
            string programFolder = Path.GetDirectoryName(typeof(MainForm).Assembly.Location);
            // The help file must be copied to the build output beside the program assembly.
            Assert.True(File.Exists(Path.Combine(programFolder, "aac_statements.chm")));
        }

        [Fact]
        public void CopyAsCommentPutsTheSelectionOnTheClipboardAsComments()
        {
            using (MainForm form = new MainForm())
            {
                form.Show();
                RichTextBox source = Find<RichTextBox>(form, "rtxSource");
                source.Text = "mov x, #1\nmov y, #2\nnop";
                // Selects the first two lines and leaves "nop" out.
                source.Select(0, "mov x, #1\nmov y, #2".Length);
                Item(form, "copyAsCommentToolStripMenuItem").PerformClick();
                // Each selected line gets a quote and a space in front, and the lines stay joined
                // by a bare newline.
                Assert.Equal("' mov x, #1\n' mov y, #2", Clipboard.GetText());
            }
        }

        [Fact]
        public void ClosingSavesPositionSizeAndTabStopsForTheNextStart()
        {
            Settings["StickyTabsString"] = "4 12 20";
            using (MainForm form = new MainForm())
            {
                form.Show();
                form.Location = new Point(70, 60);
                form.Size = new Size(680, 530);
                // Closing the form is what should store location, size and tab stops.
                form.Close();
            }

            // Reload drops the in-memory values and rereads the stored ones, so the checks below
            // see only what closing saved.
            Settings.Reload();
            Assert.Equal("4 12 20", Settings["StickyTabsString"]);
            // A new form must open at the position and size set before the close.
            using (MainForm form = new MainForm())
            {
                form.Show();
                Assert.Equal(new Point(70, 60), form.Location);
                Assert.Equal(new Size(680, 530), form.Size);
            }
        }
    }
}
