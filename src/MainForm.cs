/*
 * Translates the structured statements of an AAC source, held in the Source box, into assembly
 * lines written to the Output box, and handles the form's file, tab-stop and editing commands. A
 * translation pass starts from InitializeGlobals each time the Output box's visibility changes.
 * AssembleAndPrintLogicalLine echoes source lines and joins continued ones,
 * TokenizeLineIntoLineParts splits a statement into the shared LineParts list, and
 * GenerateCodeFromLineParts dispatches it to a Process method that rewrites LineParts and usually
 * ends in ProcessExpandedOpcodes. Generated instructions are built in the MainCodeLine and
 * ExtraCodeLine records and printed by PrettyPrintCodeLine in fixed-width columns. Names seen
 * along the way collect in lists that ProcessEndOfCodeSection turns into res allocations and then
 * clears, so a finishcodesection statement must follow the code it allocates for.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace AACclient
{
   public partial class MainForm : Form
    {
        /// <summary>
        /// Space- or tab-separated column numbers, loaded from and saved back to the application
        /// settings; SetTabStopsFromString parses it into TabStops when the Source box gains focus
        /// and before each translation pass.
        /// </summary>
        private string TabStopString;
        /// <summary>
        /// Switched by the debugon and debugoff statements and reset by InitializeGlobals, so it
        /// lasts for the rest of one pass only; while set, token lists are echoed and the collected
        /// name lists are printed at the end of the pass.
        /// </summary>
        private bool Debug = false;

        /// <summary>
        /// Set by ProcessSourceOutputChange when the Output tab is selected; the Write menu item
        /// and clearScreenToolStripMenuItem_Click use it to pick which box they act on.
        /// </summary>
        private bool OutputScreenActive = false;

        /// <summary>
        /// Returns every piece of translation state to its starting value so each pass over the
        /// source is independent of the previous one. Label and temporary numbering restart at 1,
        /// so an unchanged source yields the same output every time. NamedConstants is refilled
        /// from LiteralConstants, so symbolic constants from the last pass are unknown until their
        /// statement is met again. TabStops and the editor state are not touched.
        /// </summary>
        private void InitializeGlobals()
        {
            IncludeLevel = 0;
            DontIncludeInProgress = false;
            InsideCurlyBracketComment = false;

            ShowAACLines = true;

            IfTargLabels.Clear();
            IfExitLabels.Clear();
            IfElseCount.Clear();
            IfLevel = 0;

            LoopEntryStack.Clear();
            LoopExitStack.Clear();

            CaseLevel = 0;
            CaseRegNameStack.Clear();
            CaseExitStack.Clear();
            CaseTargLabels.Clear();
            CaseOtherwiseCount.Clear();

            Debug = false;

            AAClabelPrefix = "aac";
            CurrentLabelIndex = 1;
            CurrentTempIndex = 1;
            // With CurrentTempIndex at 1 this gives aacT1; ProcessEndOfCodeSection raises the
            // index so each code section gets its own temporary, such as aacT2 for the second
            // section.
            TempReg1 = "aacT" + CurrentTempIndex.ToString();

            EndBlanks = 0;
            TopBlanks = 0;

            CodeIndent = 0;

            // Widths used by PrettyPrintCodeLine for, in order, the label, condition, opcode and
            // operand columns; a codefieldwidths statement replaces the whole list.
            CodeFieldWidth = new List<int>() { 8, 6, 10, 24 };

            SubroutineNamesAndParams.Clear();
            SubroutineParameterNames.Clear();

            SignedVars.Clear();

            VariableNames.Clear();

            LabelNames.Clear();

            ArrayNames.Clear();
            ArraySizes.Clear();
            UserDeclaredNames.Clear();

            NamedConstants.Clear();

            // The entries are copied, so later symbolicconstants statements append to
            // NamedConstants without changing LiteralConstants.
            for (int ndx = 0; ndx < LiteralConstants.Count; ndx++)
                NamedConstants.Add(LiteralConstants[ndx]);

            ClearMainCodeLine();

            ClearExtraCodeLine();

            LineParts.Clear();
            SourceLineIndex = 0;
        }



        /// <summary>
        /// Separator appended after every line written to either box, both for echoed and generated
        /// output and for lines read from a file.
        /// </summary>
        private string NewLine = "\n";

        /// <summary>
        /// IncludeLevel counts open includeifdefined blocks, of which only one is accepted at a
        /// time; while DontIncludeInProgress is set, GenerateCodeFromLineParts drops statements
        /// until the matching endinclude.
        /// </summary>
        private int IncludeLevel = 0;
        private bool DontIncludeInProgress = false;
        /// <summary>
        /// Tracks a brace comment that spans whole source lines: set by a line starting with '{'
        /// and cleared by a line starting with '}'; it keeps its value across calls to
        /// AssembleAndPrintLogicalLine.
        /// </summary>
        private bool InsideCurlyBracketComment = false;

        /// <summary>
        /// When false, source lines beginning with two apostrophes are not echoed, so only plain
        /// lines and generated code appear; changed by the aaclineson and aaclinesoff statements.
        /// </summary>
        private bool ShowAACLines = true;

        /// <summary>
        /// ErrorColor is also used for the debug name lists, CodeColor for every generated
        /// instruction and allocation header, and NormalColor for echoed source and blank lines.
        /// </summary>
        private Color ErrorColor = Color.Red;
        private Color NormalColor = Color.Black;
        private Color CodeColor = Color.Blue;
        private Color DebugColor = Color.Green;

        /// <summary>
        /// Index of the next line of rtxSource to read; NextSourceLine advances it and
        /// ProcessSourceFile sets it back to 0 before a pass.
        /// </summary>
        private int SourceLineIndex = 0;

        /// <summary>
        /// Token list for the statement being translated. Most Process methods edit it in place,
        /// removing keywords, replacing operators with commas or inserting '#', and then hand it on
        /// to ProcessExpandedOpcodes, so the order of those edits matters.
        /// </summary>
        private List<string> LineParts = new List<string>();

        /// <summary>
        /// One output instruction split into the columns that PrettyPrintCodeLine aligns. Being a
        /// struct, it is copied when passed to PrettyPrintCodeLine, which lets a caller clear or
        /// refill its own record right after printing.
        /// </summary>
        private struct CodeLineType
        {
            public string label;
            public string cond;
            public string opcode;
            public string left;
            public string right;
            /// <summary>
            /// Trailing flags such as wc,wz, stored already joined with commas.
            /// </summary>
            public string effects;


        };

        /// <summary>
        /// MainCodeLine holds the instruction a statement itself produces; ExtraCodeLine holds the
        /// helper instructions and lone labels printed before or after it.
        /// </summary>
        private CodeLineType MainCodeLine = new CodeLineType();
        private CodeLineType ExtraCodeLine = new CodeLineType();

        
        /// <summary>
        /// Names declared by signed statements; any of them in an addition, subtraction, comparison
        /// or case selects the s form of the opcode, such as adds, subs or cmps. Matching ignores
        /// case.
        /// </summary>
        private List<string> SignedVars = new List<string>();

        /// <summary>
        /// VariableNames gathers operands that need a res allocation at finishcodesection;
        /// LabelNames holds names seen as labels and keeps them out of that list;
        /// SubroutineParameterNames holds the lowercase-prefixed sub_param names built by
        /// AddToSubroutineList.
        /// </summary>
        private List<string> VariableNames = new List<string>();
        private List<string> LabelNames = new List<string>();
        private List<string> SubroutineParameterNames = new List<string>();

        /// <summary>
        /// ArrayNames and ArraySizes are parallel lists from array statements: ArraySizes[i] is the
        /// size text written for ArrayNames[i]. UserDeclaredNames holds names given their own long,
        /// word, byte or res line, which finishcodesection does not allocate again.
        /// </summary>
        private List<string> ArrayNames = new List<string>();
        private List<string> ArraySizes = new List<string>();
        private List<string> UserDeclaredNames = new List<string>();
        
        // for 'if'
        private int IfLevel = 0;
        /// <summary>
        /// Per-level data for if blocks, indexed by IfLevel - 1. IfTargLabels holds the label a
        /// failed test jumps to (emptied once an else has placed it), IfExitLabels the label after
        /// endif, and IfElseCount the number of else lines seen. The lists only grow; a level's
        /// slots are overwritten when a new if reaches that depth.
        /// </summary>
        private List<string> IfTargLabels = new List<string>();
        private List<string> IfExitLabels = new List<string>();
        private List<int> IfElseCount = new List<int>();

        /// <summary>
        /// Label numbers, not names, for the entry and exit of each open loop, innermost on top;
        /// the current AAClabelPrefix is joined to them only when a jump or label is printed.
        /// </summary>
        private Stack<int> LoopEntryStack = new Stack<int>();
        private Stack<int> LoopExitStack = new Stack<int>();

        /// <summary>
        /// CaseLevel counts open case blocks. CaseRegNameStack holds the register each case
        /// compares and CaseExitStack the label after endcase. CaseTargLabels[level - 1] is the
        /// label where the next arm starts, which a mismatching test jumps to, and
        /// CaseOtherwiseCount[level - 1] counts otherwise lines at that level.
        /// </summary>
        private int CaseLevel = 0;
        private Stack<string> CaseRegNameStack = new Stack<string>();
        private Stack<string> CaseExitStack = new Stack<string>();
        private List<string> CaseTargLabels = new List<string>();
        private List<int> CaseOtherwiseCount = new List<int>();
        




        /// <summary>
        /// One entry per declared subroutine: element 0 is the name, then 'result' unless the sub
        /// was declared void, then each parameter. For example declaresub f ( a , b ) stores [f,
        /// result, a, b].
        /// </summary>
        private List<List<string>> SubroutineNamesAndParams = new List<List<string>>();

        private List<int> CodeFieldWidth = new List<int>();
        /// <summary>
        /// Columns parsed from TabStopString and used by ProcessTabKey.
        /// </summary>
        private List<int> TabStops = new List<int>();


        /// <summary>
        /// Created once with the form and only shown by the menu handler, so the same window
        /// instance is reused.
        /// </summary>
        private ShortcutForm ShortCutDisplay = new ShortcutForm();


        private AboutForm AboutDisplay = new AboutForm();

        /// <summary>
        /// Character pairs the tokenizer keeps together as one token; for example x+=1 becomes x,
        /// +=, 1 rather than three pieces.
        /// </summary>
        private List<string> ValidTwoCharacterCodes = new List<string>() { "==","<=",">=","+=","-=","&=","|=","<>","!=","=<","=>","^=","<<",">>",".."};

        /// <summary>
        /// Flag words that ExtractEffects takes from the end of an instruction.
        /// </summary>
        private List<string> EffectsCommands = new List<string>() { "wc", "wz", "wr", "nr" };

        /// <summary>
        /// Keywords that IsVariableName rejects; all are lowercase and IsVariableName lowercases
        /// the token before checking. The dispatch in GenerateCodeFromLineParts also lowercases
        /// LineParts[0], so keywords may be written in any case.
        /// </summary>
        private List<string> ReservedWords = new List<string>() 
        {
            "if", "elseif", "else", "endif",
            "case", "is", "exitcase", "otherwise", "endcase",
            "loop", "exitif", "repeatif", "exitloop", "repeat", "endloop",
            "goto",
            "symbolicconstants",
            "array","finishcodesection",
            "declaresub","beginsub","endsub",
            "codefieldwidths", "numtopblanklines",
            "numbottomblanklines", "indentgencode",
            "labelprefix", "debugon", "debugoff",
            "aaclineson", "aaclinesoff",
            "includeifdefined", "endinclude",
            "signed",
            "wr","wz","wc","nr"
        };

        /// <summary>
        /// Opcodes grouped by operand count. Contains is case-sensitive and
        /// GenerateCodeFromLineParts and ProcessExpandedOpcodes test the raw token, so an opcode at
        /// the start of a statement is recognised only in lowercase.
        /// </summary>
        private List<string> Op2Opcodes = new List<string>()
        {
            "abs", "absneg", "neg", "negc", "negnc", "negz", 
            "negnz", "min", "mins", "max", "maxs", "add", "addabs", "adds", 
            "addx", "addsx", "sub", "subabs", "subs", "subx", "subsx", 
            "sumc", "sumnc", "sumz", "sumnz", "mul", "muls",  
            "and", "andn", "or", "xor", "ones", "enc", 
            "rcl", "rcr", "rev", "rol", "ror", "shl", "shr", "sar", 
            "cmp", "cmps", "cmpx", "cmpsx", "cmpsub", 
            "test", "testn", 
            "mov", "movs", "movd", "movi", 
            "muxc", "muxnc", "muxz", "muxnz", 
            "hubop", "fit", "res", 
            "waitcnt", "waitpeq", "waitpne", "waitvid", 
            "djnz", "jmpret", "tjnz", "tjz", 
            "rdbyte", "rdword", "rdlong", "wrbyte", "wrword", "wrlong"
        } ;

        private List<string> Op1Opcodes = new List<string>() 
        {
            "clkset", "cogid", "coginit", "cogstop", "lockclr", "locknew", "lockret", "lockset",
            "call", "org", "jmp"
        }; 
        private List<string> Op0Opcodes = new List<string>() { "nop", "ret" }; 

        /// <summary>
        /// Condition prefixes; like opcodes, one is recognised at the start of a statement only
        /// when written in lowercase.
        /// </summary>
        private List<string> Conditions = new List<string>() 
        {
            "if_always",
            "if_never",
            "if_e",
            "if_ne",
            "if_a",
            "if_b",
            "if_ae",
            "if_be",
            "if_c",
            "if_nc",
            "if_z",
            "if_nz",
            "if_c_eq_z",
            "if_c_ne_z",
            "if_c_and_z",
            "if_c_and_nz",
            "if_nc_and_z",
            "if_nc_and_nz",
            "if_c_or_z",
            "if_c_or_nz",
            "if_nc_or_z",
            "if_nc_or_nz",
            "if_z_eq_c",
            "if_z_ne_c",
            "if_z_and_c",
            "if_z_and_nc",
            "if_nz_and_c",
            "if_nz_and_nc",
            "if_z_or_c",
            "if_z_or_nc",
            "if_nz_or_c",
            "if_nz_or_nc"
        };
        /// <summary>
        /// Operators that make a statement an assignment; ProcessSimpleSubstitutionStatements maps
        /// each to an opcode, including &lt;&lt; to shl and &gt;&gt; to shr.
        /// </summary>
        private List<string> SubstitutionOperators = new List<string>() { "=",  "+=", "-=", "&=", "|=", "<<", ">>", "^=" };

        /// <summary>
        /// Three parallel lists: the operator at index i selects InverseCompareConditions[i] for if
        /// tests, which jump when the test fails, and PositiveCompareConditions[i] for repeatif and
        /// exitif, which jump when it holds. For example '&lt;' at index 8 gives if_ae and if_b.
        /// </summary>
        private List<string> ComparisonOperators = new List<string>() { "==", "!=", "<>", "<=", "=<", ">=", "=>", ">", "<" };
        private List<string> InverseCompareConditions = new List<string>() { "if_ne", "if_e", "if_e", "if_a", "if_a", "if_b", "if_b", "if_be", "if_ae" };
        private List<string> PositiveCompareConditions = new List<string>() { "if_e", "if_ne", "if_ne", "if_be", "if_be", "if_ae", "if_ae", "if_a", "if_b" };

        /// <summary>
        /// Tokens that are never names; the tokenizer surrounds each with spaces.
        /// </summary>
        private List<string> SpecialCharacters = new List<string>() { "[", "]", ",", "(", ")", "#", "*" };
       
        /// <summary>
        /// Predefined constants; NamedConstants is seeded from them each pass, and an assignment
        /// from one of them gets a '#' inserted.
        /// </summary>
        private List<string> LiteralConstants = new List<string> () { "true", "false", "posx", "negx", "pi", "rcfast", "rcslow",
                                                              "xinput","xtal1","xtal2","xtal3",
                                                              "pll1x", "pll2x", "pll4x", "pll8x", "pll16x"
                                                        };

        /// <summary>
        /// Hardware register names that ScanLinePartsForVariableNames leaves out of the automatic
        /// allocation.
        /// </summary>
        private List<string> NamedRegisters = new List<string>() { "par", "cnt", "ina", "inb", "outa", "outb", "dira", "ctra", "ctrb", "frqa", "frqb", "phsa", "phsb", "vcfg", "vscl" };


        /// <summary>
        /// LiteralConstants plus every name from symbolicconstants statements. A name listed here
        /// becomes an immediate operand, is kept out of allocation and satisfies includeifdefined.
        /// </summary>
        private List<string> NamedConstants = new List<string>();

        /// <summary>
        /// CodeIndent is the number of spaces before every generated line; TopBlanks and EndBlanks
        /// are blank lines printed before and after each translated statement. All three are set by
        /// statements and reset each pass.
        /// </summary>
        private int CodeIndent = 0;
        private int TopBlanks = 0;
        private int EndBlanks = 0;
        /// <summary>
        /// AAClabelPrefix plus CurrentLabelIndex forms every generated label, such as aac1 and
        /// aac2; the index only rises during a pass, so generated labels do not repeat while the
        /// prefix stays the same.
        /// </summary>
        private string AAClabelPrefix = "aac";
        private int CurrentLabelIndex = 1;
        private int CurrentTempIndex = 1;
        private string TempReg1 = "";

        /// <summary>
        /// SourceCodeWasChanged is set by any edit of the Source box and cleared after a load or
        /// save; FormClosing uses it to ask about saving. CurrentSourceFilename stays empty until a
        /// file is opened, which keeps refresh and output writing unavailable.
        /// </summary>
        private bool SourceCodeWasChanged = false;
        private string CurrentSourceFilename = "";

        /// <summary>
        /// Toggled by Insert or Ctrl+O; while set, the box keeps one character selected so typing
        /// replaces it.
        /// </summary>
        private bool InOverwriteMode = false;




        /// <summary>
        /// Restores position, size and tab stops from the application settings after
        /// InitializeComponent, so they override the designer values. Write, refresh, tab and
        /// shortcut items start disabled; OpenSourceFile, rtxOutput_MouseUp and
        /// enableEditingToolStripMenuItem_CheckStateChanged enable them later.
        /// </summary>
        public MainForm()
        {
            this.InitializeComponent();
            this.Location = AACclient.Properties.Settings.Default.mainFormLocation;
            this.Size = AACclient.Properties.Settings.Default.mainFormSize;
            this.TabStopString = AACclient.Properties.Settings.Default.StickyTabsString;

            writeOutputFileToolStripMenuItem.Enabled = false;
            writeToolStripMenuItem.Enabled = false;
            writeToolStripMenuItem1.Enabled = false;
            refreshToolStripMenuItem.Enabled = false;
            refreshToolStripMenuItem1.Enabled = false;

            setTabsToolStripMenuItem.Enabled = false;
            shortcutKeysToolStripMenuItem.Enabled = false;
        }

        /// <summary>
        /// The colour is set on the box's selection before appending, so the appended line takes
        /// that colour; every output line, echoed or generated, is written through here.
        /// </summary>
        private void ShowColoredLine(string line, Color color)
        {
            this.rtxOutput.SelectionColor = color ;
            this.rtxOutput.AppendText(line + this.NewLine);
        }

        private bool SourceLinesRemain()
        {
            return this.SourceLineIndex < this.rtxSource.Lines.Length;
        }

        /// <summary>
        /// Returns the next source line and advances the index, or an empty string once the lines
        /// are used up; callers stop on SourceLinesRemain.
        /// </summary>
        private string NextSourceLine()
        {
            if (SourceLinesRemain())
                return this.rtxSource.Lines[this.SourceLineIndex++];
            else
                return "";
        }

        /// <summary>
        /// Compares after lowercasing both sides; an empty list gives false.
        /// </summary>
        private bool ListContainsCaseInsensitive(List<string> theList, string rawToken)
        {
            string token = rawToken.ToLower();
            for (int ndx = 0; ndx < theList.Count; ndx++)
            {
                if (token == theList[ndx].ToLower())
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Records an operand for automatic allocation unless it is a single token starting with
        /// '#' (as call sees #name), is already listed, is a known label or is a declared
        /// subroutine parameter. Each check ignores case.
        /// </summary>
        private void AddVariableNameToList(string name)
        {
            if (name.StartsWith("#"))
                return; // was pointer
            if (ListContainsCaseInsensitive(VariableNames, name))
                return;  //already in list
            if (ListContainsCaseInsensitive(LabelNames, name))
                return; // it was a label

            if (ListContainsCaseInsensitive(SubroutineParameterNames, name))
                return; // was a sub param
            VariableNames.Add(name);
        }


        /// <summary>
        /// Runs one complete translation of rtxSource into rtxOutput. Each logical line that begins
        /// with two apostrophes is a statement: the prefix is removed, the rest is tokenized and
        /// translated, and any exception is caught and shown in red so later lines still run. Other
        /// non-empty lines are plain code and are only checked for a name declaration. The debug
        /// lists are printed at the end when Debug is set.
        /// </summary>
        private void ProcessSourceFile()
        {
            InitializeGlobals();
            rtxOutput.Clear();

            statusStrip.Items.Clear();
            statusStrip.Items.Add("Processing source file: " + openFileDialog.FileName);

            this.SourceLineIndex = 0;
            while (this.SourceLinesRemain())
            { 
                // Reads one or more physical lines joined by continuation markers; echoing the
                // source lines to the output happens inside this call.
                string AAClogicalLine = this.AssembleAndPrintLogicalLine ();

                if (AAClogicalLine.StartsWith("''")) // a line to be processed, not an error 
                {
                    // Must be emptied here because tokenizing appends to LineParts.
                    LineParts.Clear();
                    try
                    {
                        TokenizeLineIntoLineParts(AAClogicalLine.Substring(2)); 
                    }
                    catch (Exception e)
                    {
                        ShowColoredLine("Exception in TokenizeLine: " + e.Message,ErrorColor);
                    }
                    // Generation runs even if tokenizing threw, on whatever tokens were added
                    // before the exception.
                    try
                    {
                        GenerateCodeFromLineParts ();
                    }
                    catch (Exception e)
                    {
                        ShowColoredLine("Exception in GenerateCode: " + e.Message, ErrorColor);
                    }
                }
                else
                {
                    // Empty logical lines come from blank lines and from lines inside a brace
                    // comment.
                    if (AAClogicalLine == "")
                        continue;

                    CheckForUserVariableDeclaration(AAClogicalLine);
                }
            }

            if (Debug)
                ShowLabelList ();
            if (Debug)
                ShowVarsList ();
            if (Debug)
                ShowArraysList();
            if (Debug)
                ShowUserDeclaredNames();
            
            
            statusStrip.Items.Clear();
            statusStrip.Items.Add("Processed: " + openFileDialog.FileName );
        }

        /// <summary>
        /// Builds one logical line, echoing each physical line as it is read. A line containing two
        /// backslashes is cut there and the next line is appended; on appended lines a leading
        /// two-apostrophe prefix is dropped so only the first piece carries it. For example ''x = a
        /// followed by the marker, then ''+ b, gives ''x = a + b. A brace-comment line met at the
        /// start of a call ends it with an empty result.
        /// </summary>
        private string AssembleAndPrintLogicalLine()
        {
            string logicalLine = "" ;

           
            int barLocation = 0;
            bool prevLineHadBar = false;
            bool currLineHasBar = false;

            do
            {
                string sourceLine = NextSourceLine();
                // A blank line is echoed and adds nothing; after a continued line reading goes on,
                // because barLocation keeps its earlier value.
                if (sourceLine.Length == 0)
                    ShowColoredLine(sourceLine, NormalColor);
                else
                {
                    if (sourceLine.StartsWith("''"))  // was altered
                        currLineHasBar = true;

                    if (!currLineHasBar)
                        ShowColoredLine(sourceLine, NormalColor);
                    else
                        if (ShowAACLines)
                            ShowColoredLine(sourceLine, NormalColor);

                    // Only the first character decides brace comments: a line starting with '{'
                    // opens one and is skipped, following lines are skipped until one starting
                    // with '}', which closes it and is still processed. Each continue jumps to the
                    // loop test with barLocation unchanged.
                    if (InsideCurlyBracketComment)
                    {
                        if (sourceLine[0] == '}')
                            InsideCurlyBracketComment = false;
                        else
                            continue;
                    }
                    else
                        if (sourceLine[0] == '{')
                        {
                            InsideCurlyBracketComment = true;
                            continue;
                        }

                    // The C# literal is two backslash characters, the continuation marker. The
                    // loop test needs barLocation above 0, so a marker in the first column cuts
                    // the line without pulling in the next one.
                    barLocation = sourceLine.IndexOf ("\\\\");
                    if (barLocation >= 0) //found two backslashes
                    {
                        sourceLine = sourceLine.Remove(barLocation);
                        // Only continuation pieces lose the prefix; the first physical line keeps
                        // it so ProcessSourceFile still sees a statement.
                        if (prevLineHadBar)
                        {
                            if (sourceLine.StartsWith("''"))  
                                sourceLine = sourceLine.Substring(2);
                        }
                        prevLineHadBar = true;
                    }
                    else
                    {
                        if (prevLineHadBar)
                        {
                            if (sourceLine.StartsWith("''"))
                                sourceLine = sourceLine.Substring(2);
                        }
                    }
                    logicalLine += sourceLine;
                }
            } while (barLocation > 0 && SourceLinesRemain());
            return logicalLine;
        }

        /// <summary>
        /// Debug dump of LabelNames in the error colour, each row starting with an apostrophe so it
        /// reads as a comment in the output. The counter test puts ten names on the first row and
        /// eleven on each later one.
        /// </summary>
        private void ShowLabelList()
        {
            if (LabelNames.Count > 0)
            {
                rtxOutput.SelectionColor = ErrorColor;
                rtxOutput.AppendText ("' Labels: ");
                int entriesPerLine = 0;
            
                for (int ndx = 0; ndx < LabelNames.Count; ndx++)
                {
                    if (entriesPerLine++ > 9)
                    {
                        entriesPerLine = 0;
                        rtxOutput.AppendText(NewLine);
                        rtxOutput.SelectionColor = ErrorColor;
                        rtxOutput.AppendText("'               ");
                         
                    }
                    rtxOutput.AppendText(LabelNames[ndx] + "  ");
                }
                rtxOutput.AppendText(NewLine);
            }
        }

        /// <summary>
        /// Same layout as ShowLabelList, for names the user declared on their own lines.
        /// </summary>
        private void ShowUserDeclaredNames()
        {
            if (UserDeclaredNames.Count > 0)
            {
                rtxOutput.SelectionColor = ErrorColor;
                rtxOutput.AppendText("' User  : ");
                int entriesPerLine = 0;
            
                for (int ndx = 0; ndx < UserDeclaredNames.Count; ndx++)
                {
                    if (entriesPerLine++ > 9)
                    {
                        entriesPerLine = 0;
                        rtxOutput.AppendText(NewLine);
                        rtxOutput.SelectionColor = ErrorColor;
                        rtxOutput.AppendText("'               ");
                         
                    }
                    rtxOutput.AppendText(UserDeclaredNames[ndx] + "  ");
                }
                rtxOutput.AppendText(NewLine);
            }
        }

        /// <summary>
        /// Lists each array with its size text in brackets, e.g. buf[16]; the lower limit of 5 puts
        /// six entries on the first row and seven on later ones.
        /// </summary>
        private void ShowArraysList()
        {
            if (ArrayNames.Count > 0)
            {
                rtxOutput.SelectionColor = ErrorColor;
                rtxOutput.AppendText ("' Arrays: ");
                int entriesPerLine = 0;
                for (int ndx = 0; ndx < ArrayNames.Count; ndx++)
                {
                    if (entriesPerLine++ > 5)
                    {
                        entriesPerLine = 0;
                        rtxOutput.AppendText(NewLine);
                        rtxOutput.SelectionColor = ErrorColor;
                        rtxOutput.AppendText("'               ");
                         
                    }
                    rtxOutput.AppendText(ArrayNames[ndx] + "[" + ArraySizes[ndx] + "]  ");
                }
                rtxOutput.AppendText(NewLine);
            }
        }

        /// <summary>
        /// Same layout as ShowLabelList, for the operands waiting for automatic allocation.
        /// </summary>
        private void ShowVarsList()
        {
            if (VariableNames.Count > 0)
            {
                rtxOutput.SelectionColor = ErrorColor;
                rtxOutput.AppendText ("' Vars  : ");
                int entriesPerLine = 0;
                for (int ndx = 0; ndx < VariableNames.Count; ndx++)
                {
                    if (entriesPerLine++ > 9)
                    {
                        entriesPerLine = 0;
                        rtxOutput.AppendText(NewLine);
                        rtxOutput.SelectionColor = ErrorColor;
                        rtxOutput.AppendText("'               ");
                         
                    }
                    rtxOutput.AppendText(VariableNames[ndx] + "  ");
                }
                rtxOutput.AppendText(NewLine);
            }
        }
        
        /// <summary>
        /// Splits a statement into tokens by copying characters into one string with spaces around
        /// separators, then splitting on spaces. Valid two-character operators are checked first
        /// and kept whole. Brackets, comma, parentheses, '#', '*', '&lt;', '=' and '&gt;' become
        /// separate tokens, while '+', '-' and '/' stay joined to their neighbours, so arr+1 or -5
        /// remains one token. An apostrophe ends the statement as a comment. For example mov x,#5
        /// gives mov, x, ',', '#', 5.
        /// </summary>
        private void TokenizeLineIntoLineParts (string inputLine)
        {
            
            string currentItem = "";
            
            int ndx;
            char theChar, nextChar;

            bool insideBraceComment = false;
            for (ndx = 0; ndx < inputLine.Length; ndx++)
            {
                theChar = inputLine[ndx];
                if (insideBraceComment)
                {
                    if (theChar == '}')
                    { 
                        insideBraceComment = false;
                        continue;
                    }
                } else
                {
                    if (theChar.Equals ('\''))
                        break;
                    // At the last character the pair is formed with a space, which matches no
                    // entry of ValidTwoCharacterCodes.
                    if (ndx < inputLine.Length - 1)
                        nextChar = inputLine[ndx + 1];
                    else
                        nextChar = ' ';
                    
                    
                    string twoInput = "";
                    twoInput += theChar;
                    twoInput += nextChar;
                    
                    if (ValidTwoCharacterCodes.Contains(twoInput))
                    {
                        currentItem += " " + twoInput + " ";
                        // Skips the second character of the pair, which has just been used.
                        ndx++;
                    }
                    else
                    
                        switch (theChar)
                        {
                            
                            // copy over a separate char if one is in the list
                            case '[':
                            case ']':
                            case ',':
                            case '(':
                            case ')':
                            case '#':
                            case '*':
                                currentItem += " " + theChar + " ";
                                break;
                            
                            case '+': 
                            case '-':
                            case '/':
                                currentItem += theChar ;
                                break;


                            case '<':
                            case '=':
                            case '>':
                                currentItem += " " + theChar + " ";
                                break;
                            // Starts an inline comment; characters up to the closing brace are
                            // dropped and neither brace produces a token.
                            case '{':
                                insideBraceComment = true;
                                break;
                            default:
                                currentItem += theChar;
                                break;
                        }
                }

            }
            // Removing empty entries turns the padded string into clean tokens; LineParts is
            // appended to, not replaced.
            LineParts.AddRange (currentItem.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));

            if (Debug)
                PrintTokens();
        }

        /// <summary>
        /// Debug echo of LineParts in green, used after tokenizing and again after constant
        /// subscripts are condensed.
        /// </summary>
        private void PrintTokens()
        {
            string displayLine = "Tokens found: ";
            foreach (String item in LineParts)
                displayLine += item + " ";
            ShowColoredLine(displayLine, DebugColor);
        }

        /// <summary>
        /// Case-sensitive; IsVariableName lowercases before calling it.
        /// </summary>
        private bool IsReservedWord(string s) { return ReservedWords.Contains(s); }

        private bool IsOp2code(string s) { return Op2Opcodes.Contains(s); }
        private bool IsOp1code(string s) { return Op1Opcodes.Contains(s); }
        private bool IsOp0code(string s) { return Op0Opcodes.Contains(s); }

        /// <summary>
        /// True if the exact string appears in any of the three opcode lists.
        /// </summary>
        private bool IsOpcode(string s) 
         {
             if (IsOp2code(s)) return true;
             else if (IsOp1code(s)) return true;
             else if (IsOp0code(s)) return true;
             else return false;
             
        }

        private bool IsCondition(string s) { return Conditions.Contains(s); } 


        /// <summary>
        /// True if any token is an assignment operator, including &lt;&lt; and &gt;&gt;.
        /// GenerateCodeFromLineParts tests this before the keyword dispatch, so a lone '=' anywhere
        /// in a statement sends it down the assignment path.
        /// </summary>
        private bool SubstitutionOperatorPresent()
        {
            for (int ndx = 0; ndx < LineParts.Count; ndx++)
            {
                if (SubstitutionOperators.Contains(LineParts[ndx]))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Decides whether LineParts[0] is a label. For lbl x = 5 the tokens are lbl, x, =, 5: the
        /// second is a name, so the first is a label; for x = 5 the second is '=' and there is
        /// none. A '*' second, as in lbl * p = 5, also marks a label. Without an assignment the
        /// first token is a label whenever it is a plain name, as in lbl mov x , y.
        /// </summary>
        private bool LabelPresent()
        { 
        // here LineParts[0] is lvalue of substitute, LineParts[1] is the op, so if there are
        // more than three things on a line, and it is a substitution, we must be dealing with a label
        if (this.SubstitutionOperatorPresent ())
        {
            if (IsVariableName(LineParts[1]))
                return IsVariableName(LineParts[0]);
            else 
                if (LineParts[1] == "*")
                    return true;
                else
                    return false;
        }
        
        return IsVariableName (LineParts[0]); 
        }




        /// <summary>
        /// Case-insensitive search of the declared names; only subs declared earlier in the current
        /// code section are found, since ProcessEndOfCodeSection clears the list.
        /// </summary>
        private bool IsSubroutineName(string rawToken)
        {
            for (int ndx = 0; ndx < SubroutineNamesAndParams.Count; ndx++)
            {
                if (SubroutineNamesAndParams[ndx][0].ToLower() == rawToken.ToLower())
                    return true;
            }
            return false;

        }


        /// <summary>
        /// Treats a token as a name unless it is a keyword, operator, opcode, condition, subroutine
        /// name or numeric literal. A token containing '+', such as arr+3 from
        /// CondenseConstantSubscripts, is rejected too. Named constants pass this test; callers
        /// that must exclude them check IsANamedConstant as well.
        /// </summary>
        private bool IsVariableName(string rawToken)
        {
            string token = rawToken.ToLower();
            if (SpecialCharacters.Contains(token))
                return false;
            //might be unnecessary because constructed case insensitive
            if (IsReservedWord(token))
                return false;
            if (IsOpcode(token))
                return false;
            if (token.Contains ("+"))
                return false; //catches direct address computations
            if (IsSubroutineName(token))
                return false;
            if (Conditions.Contains(token))
                return false;
            if (ComparisonOperators.Contains(token))
                return false;
            if (ValidTwoCharacterCodes.Contains (token))
                return false;
            if (SubstitutionOperators.Contains(token))
                return false;
            if (IsAConstant(token))
                return false;
            return true;
        }

        /// <summary>
        /// Recognises numeric literals by their first character: '-', '$', '%' or a digit, so -5,
        /// $FF, %101 and 12 all count. token[0] needs a non-empty token; the tokenizer never
        /// produces empty ones.
        /// </summary>
        private bool IsAConstant(string token)
        {
            if (token.StartsWith("-"))
                return true;
            
            else if (token.StartsWith("$"))
                return true;
            
            else if (token.StartsWith("%"))
                return true;
            
            return Char.IsDigit(token[0]);
            
        }
        
        /// <summary>
        /// Case-insensitive lookup that also covers the literal constants, since NamedConstants is
        /// seeded with them.
        /// </summary>
        private bool IsANamedConstant(string token)
        {
            return ListContainsCaseInsensitive(NamedConstants, token);
        }

        private bool IsArrayName(string token)
        {
            if (ListContainsCaseInsensitive(ArrayNames, token))
                return true;
            else 
                return false;
        }


        /// <summary>
        /// Records a label and removes it from VariableNames. A forward jump such as jmp # done
        /// adds done as an operand before its label is seen; removing it here stops
        /// finishcodesection from reserving a res for it. AddVariableNameToList refuses duplicates,
        /// so removing the first match is enough.
        /// </summary>
        private void UpdateLabelAndVariableLists(string token)
        {
            
            if (ListContainsCaseInsensitive(LabelNames, token))
                return; //already in label list
            // must not be in list of labels - update lists
            LabelNames.Add(token);
            for (int ndx = 0; ndx < VariableNames.Count; ndx++)
                if (VariableNames[ndx].ToLower() == token.ToLower())
                {
                    VariableNames.RemoveAt(ndx);
                    break;
                }
         
        }

        /// <summary>
        /// Examines a plain line: if its second word is long, word, byte or res in any case, the
        /// first word is recorded as user declared, as in count long 0 or buf res 16. Words are
        /// split on spaces and tabs.
        /// </summary>
        private void CheckForUserVariableDeclaration(string rawLine)
        {
            char[] tokenSeparators = new char[] { ' ', '\t' };
            string[] words = rawLine.Split(tokenSeparators, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length > 1)
            {
                switch (words[1].ToLower())
                {
                    case "long":
                    case "word":
                    case "byte":
                    case "res":
                        UserDeclaredNames.Add(words[0]);
                        break;
                }
            }
        }



        

        /// <summary>
        /// Translates one tokenized statement. includeifdefined and endinclude are handled before
        /// the exclusion check, so the endinclude closing an excluded block is always seen. A
        /// leading label is moved into MainCodeLine, then the statement is classified in a fixed
        /// order: opcode or condition, then assignment, then subroutine call, then keyword.
        /// </summary>
        private void GenerateCodeFromLineParts()
        {
            if (LineParts.Count == 0)
                return; // nothing, such as a whole line comment, or a reference line (single tilda)

            if (LineParts[0].ToLower() == "includeifdefined")
            {
                // Only one level is allowed; when the name is a named constant
                // DontIncludeInProgress stays clear and the block is translated normally.
                if (IncludeLevel > 0)
                { ShowColoredLine("=========== nesting of includeIf is not supported =======", ErrorColor); }
                else if (LineParts.Count != 2)
                { ShowColoredLine("=========== includeIfDefined needs a single parameter ===", ErrorColor); }
                else 
                {
                    IncludeLevel++;
                    if (!ListContainsCaseInsensitive (NamedConstants, LineParts[1]))
                        DontIncludeInProgress = true;
                }
                return;
            }
            if (LineParts[0].ToLower() == "endinclude")
            {
                // Ending an include resets both the level and the exclusion flag.
                IncludeLevel--;
                DontIncludeInProgress = false;
                return;
            }
            if (DontIncludeInProgress)
                return;


            // Each statement that gets this far is preceded by TopBlanks blank lines.
            for (int ndx = 0; ndx < this.TopBlanks; ndx++)
                ShowColoredLine("", NormalColor);

            // Cleared per statement so a label or field from the previous statement cannot carry
            // into this one.
            ClearMainCodeLine();

            if (LabelPresent())
            {
                
                // The label goes to MainCodeLine and is removed from the tokens, so the rest is
                // classified without it and prints on the statement's main instruction.
                MainCodeLine.label = LineParts[0];

                UpdateLabelAndVariableLists(LineParts[0]);
                
                LineParts.RemoveAt(0);
                
                
                
                if (LineParts.Count == 0)
                {
                    ShowColoredLine("=========== label on empty line is prohibited ===========", ErrorColor) ;
                    return;
                }
                
            }

            // Raw-case checks, so only lowercase opcodes and conditions take this path.
            if (IsOpcode(LineParts[0]) || IsCondition (LineParts[0]))
            {
                this.ProcessExpandedOpcodes();
            }
            else
                if (this.SubstitutionOperatorPresent())
                {
                    this.ProcessSimpleSubstitutionStatements();
                }
                else
                
                    if (IsSubroutineName(LineParts[0].ToLower()))
                    {
                        // A bare call such as f ( a , 5 ); a call on the right of '=' is handled
                        // inside the assignment path instead.
                        this.ProcessSubroutineCall();
                    }
                    else
                        switch (LineParts[0].ToLower())
                        {
                            case "if":
                            case "elseif":
                            case "else":
                            case "endif":
                                ProcessIfStatements();
                                break;

                            case "loop":
                            case "repeatif":
                            case "repeat":
                            case "exitif":
                            case "exitloop":
                            case "endloop":
                            case "goto":
                                ProcessLoopStatements();
                                break;

                            case "case":
                            case "is":
                            case "otherwise":
                            case "exitcase":
                            case "endcase":
                                ProcessCaseStatements();
                                break;

                            case "declaresub":   // this is making a prototype, equiv. to children first in spin
                            case "beginsub":
                            case "endsub":
                                ProcessSubroutineStatements();
                                break;
                            case "indentgencode":
                                ProcessIndentStatements();
                                break;

                            case "numtopblanklines":
                            case "numbottomblanklines":
                                ProcessBlankLineStatements();
                                break;

                            case "codefieldwidths":
                                ProcessFormattingStatements();
                                break;

                            case "array":
                                ProcessArrayStatements();
                                break;

                            case "finishcodesection":
                                this.ProcessEndOfCodeSection();
                                break;

                            case "signed":
                                ProcessSignedStatement();
                                break;

                            case "symbolicconstants":
                                ProcessConstantsStatement();
                                break;

                            case "debugon":
                                this.Debug = true;
                                break;


                            case "debugoff":
                                Debug = false;
                                break;

                            case "aaclinesoff":
                                this.ShowAACLines = false;
                                break;

                            case "aaclineson":
                                this.ShowAACLines = true;
                                break;

                            // Only the prefix changes; CurrentLabelIndex keeps counting, so later
                            // labels continue the numbering under the new prefix.
                            case "labelprefix":
                                AAClabelPrefix = LineParts[1];
                                break;
                            default:

                                ShowColoredLine("  " + LineParts[0] + " is not valid here",ErrorColor);
                                break;
                        }
         // EndBlanks blank lines follow the statement; statements that returned early above do not
         // get them.
         for (int ndx = 0; ndx < this.EndBlanks; ndx++)
                ShowColoredLine("", NormalColor);
         LineParts.Clear();
     

        }

        /// <summary>
        /// Rewrites array accesses with a constant index into address arithmetic, so buf [ 3 ]
        /// becomes the single token buf+3. A variable index is left in place for the patching paths
        /// of ProcessExpandedOpcodes. Each '[' must follow a declared array name and be followed by
        /// at least two tokens, otherwise an error is shown and false stops the statement.
        /// </summary>
        private bool CondenseConstantSubscripts()
        {
            for (int ndx = 1; ndx < LineParts.Count; ndx++)
                if (LineParts[ndx] == "[")
                {
                    if (! IsVariableName (LineParts[ndx-1]))
                    {
                        ShowColoredLine("=========== invalid variable name =======================", ErrorColor);
                        return false;
                    }
                    if (! IsArrayName(LineParts[ndx - 1]))
                    {
                        ShowColoredLine("=========== indexing a non-array variable ===============", ErrorColor);
                        return false;
                    }
                    // Count must reach ndx + 3 so that ndx + 1 and ndx + 2, the index and the
                    // closing bracket, exist.
                    if (LineParts.Count < ndx + 3)
                    {
                        ShowColoredLine("=========== invalid index construction ==================", ErrorColor);
                        return false;
                    }
                    if (IsAConstant(LineParts[ndx+1]))
                    {
                        if (LineParts[ndx+2] == "]")
                        {
                            // After the merge, three removals at ndx take out '[', the index and
                            // ']' in turn, since each removal shifts the rest down.
                            LineParts[ndx-1] += "+" + LineParts[ndx+1];
                            // now remove elements now combined into next to previous
                            LineParts.RemoveAt(ndx);
                            LineParts.RemoveAt(ndx);
                            LineParts.RemoveAt(ndx);
                        }
                        else
                        {
                            ShowColoredLine("=========== invalid index construction ==================", ErrorColor);
                            return false;
                        }
                    }
                }
            return true;
        }
        
        /// <summary>
        /// Returns true, after printing the syntax error line, when LineParts has fewer than
        /// numEntries tokens; callers return on true.
        /// </summary>
        private bool SyntaxErrorIfLinePartsCountLessThan(int numEntries)
        {
            if (LineParts.Count >= numEntries)
                return false;
            else
            {
                this.SyntaxError();
                return true;
            }
        }


        /// <summary>
        /// Moves trailing flags into MainCodeLine.effects. It walks back from the end while tokens
        /// are flags or commas, remembering the earliest flag, then joins everything from there to
        /// the end. For mov x , y wc , wz the walk stops at y, the effects become wc,wz and the
        /// tokens shrink to mov x , y. Index 0 is never examined.
        /// </summary>
        private void ExtractEffects()
        {
            bool foundEffects = false;
            int startOfEffects = 0;
            int ndx = LineParts.Count-1;
            while (ndx > 0)
            {
                if (EffectsCommands.Contains(LineParts[ndx].ToLower()))
                {
                    foundEffects = true;
                    startOfEffects = ndx;
                }
                else
                {
                    if (LineParts[ndx] != ",")
                        break; 
                }
                ndx --;
            }
            if (foundEffects)
            {
                string theEffects = "";
                int numEffectLines = 0;
                for (ndx = startOfEffects; ndx < LineParts.Count; ndx++)
                {
                    theEffects += LineParts[ndx];
                    numEffectLines ++;
                }
                MainCodeLine.effects = theEffects;
                LineParts.RemoveRange(startOfEffects, numEffectLines);
            }
        }



        /// <summary>
        /// Adds to VariableNames each token that is a plain name and not an array, named constant
        /// or hardware register; AddVariableNameToList then drops labels, sub parameters and
        /// duplicates.
        /// </summary>
        private void ScanLinePartsForVariableNames()
        {
            for (int ndx = 0; ndx < LineParts.Count; ndx++)
            {
                if (IsVariableName(LineParts[ndx]) && ! IsArrayName(LineParts[ndx]) && !ListContainsCaseInsensitive(NamedConstants, LineParts [ndx]) && !ListContainsCaseInsensitive (NamedRegisters, LineParts[ndx])  )
                {
                    AddVariableNameToList(LineParts[ndx]);
                }
            }
        }
        
        /// <summary>
        /// Used to refuse index expressions such as i+1 inside brackets.
        /// </summary>
        private bool ContainsAnArithmeticOperator(string item)
        {
            if (item.Contains("+")) return true;
            else if (item.Contains("-")) return true;
            else if (item.Contains("/")) return true;
            else if (item.Contains("*")) return true;
            else return false;
        }
        

        /// <summary>
        /// Emits one instruction from LineParts, which must hold an optional condition and an
        /// opcode first. Names are recorded and constant subscripts condensed, then the condition
        /// and trailing effects move into MainCodeLine. Zero- and one-operand opcodes print
        /// directly. A two-operand opcode is split at its comma; when either side holds a bracketed
        /// variable index or a '*' pointer, helper instructions patch a field of the main
        /// instruction at run time, and the main instruction gets a generated label for them to
        /// name.
        /// </summary>
        private void ProcessExpandedOpcodes()
        {
            ScanLinePartsForVariableNames();

            if (! CondenseConstantSubscripts())
                return;


            if (Debug)
                PrintTokens();

            if (SyntaxErrorIfLinePartsCountLessThan(1))
                return;

            // Raw-case check, as in GenerateCodeFromLineParts.
            if (Conditions.Contains(LineParts[0]))
            {
                MainCodeLine.cond = LineParts[0];
                LineParts.RemoveAt(0);
            }

            ExtractEffects ();
            if (SyntaxErrorIfLinePartsCountLessThan(1))
                return;

            // nop and ret must stand alone once effects have been removed.
            if (IsOp0code (LineParts[0]))
            {
                MainCodeLine.opcode = LineParts[0];
                LineParts.RemoveAt(0);

                if (LineParts.Count != 0)
                {
                    this.SyntaxError();
                    return;
                }
                
                // OK to print now
                PrettyPrintCodeLine(MainCodeLine);
                return;
            } 

            if (IsOp1code (LineParts[0]))
            {
                MainCodeLine.opcode = LineParts[0];
                LineParts.RemoveAt(0);

                if (SyntaxErrorIfLinePartsCountLessThan(1))
                    return;

                // A one-operand opcode takes its operand as written, after a "#" if one is given.
                // A number or named constant is accepted too; "call" reaches this point with "#name".
                if (LineParts[0] == "#" && LineParts.Count > 1)
                {
                    MainCodeLine.left = "#";
                    LineParts.RemoveAt(0);
                }
                // A name, numeric literal or named constant is accepted; an expression such as
                // arr+3 fails every test because it contains '+' and starts with a letter.
                if (IsVariableName(LineParts[0]) || IsAConstant(LineParts[0]) || IsANamedConstant(LineParts[0]))
                {
                    MainCodeLine.left += LineParts[0];
                }
                else
                {
                    this.SyntaxError();
                    return;
                }
                PrettyPrintCodeLine(MainCodeLine);
                return;

            }
            // Exactly one comma is allowed; a second one among the source tokens is reported as a
            // syntax error.
            if (IsOp2code (LineParts[0]))
            {
                // op2 code must have a comma in it
                if (!LineParts.Contains(","))
                {
                    this.SyntaxError();
                    return;
                }
                MainCodeLine.opcode = LineParts[0];
                LineParts.RemoveAt(0);

                // beginList collects the destination tokens before the comma and endList the
                // source tokens after it.
                List<string> beginList = new List<string>();
                List<string> endList = new List<string>();

                bool scanningBeginList = true;
                for (int ndx = 0; ndx < LineParts.Count; ndx++)
                {
                    if (scanningBeginList)
                    {
                        if (LineParts[ndx] == ",")
                            scanningBeginList = false;
                        else
                            beginList.Add(LineParts[ndx]);
                    }
                    else
                    {
                        if (LineParts[ndx] == ",")
                        {
                            this.SyntaxError();
                            return;
                        }
                        else
                            endList.Add(LineParts[ndx]);
                    }
                }
                
                // The flags are read before the removals; Remove takes only the first '*' or '#',
                // so each side may carry one of each.
                bool beginListContainsStar = beginList.Contains("*");
                bool endListContainsStar = endList.Contains("*");
                bool beginListContainsBrackets = beginList.Contains("[");
                bool endListContainsBrackets = endList.Contains("[");
                bool endListContainsPound = endList.Contains("#");

                beginList.Remove("*");
                endList.Remove("*");
                endList.Remove("#");
                
                // possibilities are:
                //    begin contains [  end does not
                //    end contains [    begin does not
                //    begin contains [  end contains [
                //    begin contains *  end does not
                //    end contains *    begin does not
                
                // if end contains * and #, something went wrong
                if ((endListContainsStar && endListContainsPound))
                {
                    endListContainsStar = false;
                    endListContainsPound = false;
                }
                
                
                // 0-0 fills a field that helper instructions overwrite before the main instruction
                // runs.
                if (beginListContainsBrackets)
                    MainCodeLine.left = "0-0";
                if (beginListContainsStar)
                    MainCodeLine.left = "0-0";
                if (endListContainsBrackets)
                    MainCodeLine.right = "0-0";
                if (endListContainsStar)
                    MainCodeLine.right = "0-0";
                // An explicit '#' on the source side is kept as a prefix of whatever the right
                // field already holds.
                if (endListContainsPound)
                    MainCodeLine.right = "#" + MainCodeLine.right;

                // now begin and end lists contain normal spin-type syntax 
                if (!(beginListContainsStar || beginListContainsBrackets || endListContainsBrackets || endListContainsStar))
                {
                    if (IsAConstant(beginList[0])|| IsANamedConstant (beginList[0]))
                    {
                        ShowColoredLine("=========== left operand cannot be a constant ===========", ErrorColor);
                        return;
                    }
                    MainCodeLine.left = beginList[0];
                    if (IsAConstant(endList[0]) || IsANamedConstant(endList[0]))
                        MainCodeLine.right = "#" + endList[0];
                    else
                        MainCodeLine.right += endList[0];
                    
                    PrettyPrintCodeLine(MainCodeLine);
                    return;
                }

                // Patching case: the statement's own label moves to the first helper line, and the
                // main instruction gets a fresh label the helpers can name. With CurrentLabelIndex
                // 5 the main instruction becomes aac5.
                ClearExtraCodeLine();
                ExtraCodeLine.label = MainCodeLine.label;
                string equivLabel =  AAClabelPrefix + CurrentLabelIndex.ToString();
                CurrentLabelIndex++;

                MainCodeLine.label = equivLabel;
                
                bool isIndirect = false;

                

                // Destination side. Any brackets left here hold a variable index, since constant
                // ones were condensed earlier.
                if (beginListContainsBrackets || beginListContainsStar)
                {
                    // Pointer stored in an array element, as in * ptrs [ i ]. The element address
                    // is built in the temporary, movs writes it into the source field of the :indL
                    // line, and that line copies the element's value into the main instruction's
                    // destination field: mov aacT1, #ptrs; add aacT1, i; movs :indL, aacT1; nop;
                    // :indL movd aac5, 0-0.
                    if (beginListContainsBrackets && beginListContainsStar)
                    {
                        if (beginList.Count != 4)
                        {
                            this.SyntaxError();
                            return;
                        }
                        ExtraCodeLine.opcode = "mov";
                        ExtraCodeLine.left = TempReg1;
                        ExtraCodeLine.right = "#" + beginList[0];
                        PrettyPrintCodeLine(ExtraCodeLine);
                        ClearExtraCodeLine();

                        // Using the temporary places it in VariableNames, which makes
                        // finishcodesection reserve it.
                        AddVariableNameToList(TempReg1);

                        ExtraCodeLine.opcode = "add";
                        ExtraCodeLine.left = TempReg1;
                        if (ContainsAnArithmeticOperator (beginList [2]))
                        {
                            ShowColoredLine("=========== math on index not supported =================", ErrorColor);
                            return;
                        }
                        ExtraCodeLine.right = beginList[2];
                        PrettyPrintCodeLine(ExtraCodeLine);
                        ClearExtraCodeLine(); 
                       
                        
                        ExtraCodeLine.opcode = "movs";
                        ExtraCodeLine.left = ":indL";
                        ExtraCodeLine.right = TempReg1;
                        PrettyPrintCodeLine(ExtraCodeLine);
                        ClearExtraCodeLine(); 
                        
                        ExtraCodeLine.opcode = "nop";
                        ExtraCodeLine.left = "' required for next inst to work";
                        PrettyPrintCodeLine(ExtraCodeLine);
                        ClearExtraCodeLine();


                        ExtraCodeLine.label = ":indL";
                        ExtraCodeLine.opcode = "movd";
                        ExtraCodeLine.left = equivLabel;
                        ExtraCodeLine.right = "0-0";
                        PrettyPrintCodeLine(ExtraCodeLine);
                        ClearExtraCodeLine(); 
                        
                        isIndirect = true;
                    }
                    // Array element as destination, as in buf [ i ]: the temporary gets the
                    // address of buf plus i, and movd writes it into the main instruction's
                    // destination field: mov aacT1, #buf; add aacT1, i; movd aac5, aacT1.
                    if (beginListContainsBrackets && ! beginListContainsStar)
                    {
                        ExtraCodeLine.opcode = "mov";
                        ExtraCodeLine.left = TempReg1;
                        ExtraCodeLine.right = "#" + beginList[0];
                        PrettyPrintCodeLine(ExtraCodeLine);
                        ClearExtraCodeLine();

                        AddVariableNameToList(TempReg1);

                        ExtraCodeLine.opcode = "add";
                        ExtraCodeLine.left = TempReg1;
                        if (ContainsAnArithmeticOperator (beginList [2]))
                        {
                            ShowColoredLine("=========== math on index not supported =================", ErrorColor);
                            return;
                        }
                        ExtraCodeLine.right = beginList [2];
                        PrettyPrintCodeLine(ExtraCodeLine);

                        ExtraCodeLine.opcode = "movd";
                        ExtraCodeLine.left = equivLabel;
                        ExtraCodeLine.right = TempReg1;
                        PrettyPrintCodeLine(ExtraCodeLine);


                        isIndirect = true;
                    }
                    // Pointer variable as destination, as in * p: movd copies p's value into the
                    // main instruction's destination field.
                    if (beginListContainsStar && ! beginListContainsBrackets)
                    {
                        if (beginList.Count != 1)
                        {
                            this.SyntaxError();
                            return;
                        }


                        ExtraCodeLine.opcode = "movd";
                        ExtraCodeLine.left = equivLabel;
                        ExtraCodeLine.right = beginList[0];
                        PrettyPrintCodeLine(ExtraCodeLine);
                        ClearExtraCodeLine();

                        isIndirect = true;
                    }
                    
                }
                else
                {
                    // Plain destination; only the source side can need patching.
                    MainCodeLine.left = beginList[0];
                }





                if (endListContainsBrackets || endListContainsStar)
                {
                    // Array element as source, as in buf [ i ]: movs writes buf's address into the
                    // main instruction's source field, and the add is applied to the main
                    // instruction itself, moving that address on by i. No temporary is used.
                    if (endListContainsBrackets && ! endListContainsStar)
                    {
                        if (endList.Count != 4)
                        {
                            this.SyntaxError();
                            return;
                        }
                        
                        ExtraCodeLine.opcode = "movs";
                        ExtraCodeLine.left = equivLabel;
                        ExtraCodeLine.right = "#" + endList[0];
                        PrettyPrintCodeLine(ExtraCodeLine);

                        ClearExtraCodeLine();

                        ExtraCodeLine.opcode = "add";
                        ExtraCodeLine.left = equivLabel;
                        if (ContainsAnArithmeticOperator(endList[2]))
                        {
                            ShowColoredLine("=========== math on index not supported =================", ErrorColor);
                            return;
                        }
                        ExtraCodeLine.right = endList[2];     
                        PrettyPrintCodeLine(ExtraCodeLine);
                        isIndirect = true;
                    }
                    // Pointer in an array element as source, the mirror of the destination case:
                    // the element address passes through the temporary into the source field of
                    // :indR, which then copies the element's value into the main instruction's
                    // source field.
                    if (endListContainsBrackets && endListContainsStar)
                    {
                        if (endList.Count != 4)
                        {
                            this.SyntaxError();
                            return;
                        }
                        ExtraCodeLine.opcode = "mov";
                        ExtraCodeLine.left = TempReg1;
                        ExtraCodeLine.right = "#" + endList[0];
                        PrettyPrintCodeLine(ExtraCodeLine);
                        ClearExtraCodeLine();

                        AddVariableNameToList(TempReg1);

                        ExtraCodeLine.opcode = "add";
                        ExtraCodeLine.left = TempReg1;
                        if (ContainsAnArithmeticOperator(endList[2]))
                        {
                            ShowColoredLine("=========== math on index not supported =================", ErrorColor);
                            return;
                        }
                        ExtraCodeLine.right = endList[2];
                        PrettyPrintCodeLine(ExtraCodeLine);
                        ClearExtraCodeLine();
                       

                        ExtraCodeLine.opcode = "movs";
                        ExtraCodeLine.left = ":indR";
                        ExtraCodeLine.right = TempReg1;
                        PrettyPrintCodeLine(ExtraCodeLine);
                        ClearExtraCodeLine();

                        
                        ExtraCodeLine.opcode = "nop";
                        ExtraCodeLine.left = "' required for next inst to work}";
                        PrettyPrintCodeLine(ExtraCodeLine);
                        ClearExtraCodeLine();
                        

                        ExtraCodeLine.label = ":indR";
                        ExtraCodeLine.opcode = "movs";
                        ExtraCodeLine.left = equivLabel;
                        ExtraCodeLine.right = "0-0";
                        PrettyPrintCodeLine(ExtraCodeLine);
                        ClearExtraCodeLine();
                        
                        
                        isIndirect = true;
                    }
                    // Pointer variable as source, as in * p: movs copies p's value into the main
                    // instruction's source field; a constant cannot serve as the pointer.
                    if (endListContainsStar && ! endListContainsBrackets)
                    {
                        if (endList.Count != 1)
                        {
                            this.SyntaxError();
                            return;
                        }
                        
                        ExtraCodeLine.opcode = "movs";
                        ExtraCodeLine.left = equivLabel;
                        if (IsAConstant(endList[0]) || IsANamedConstant(endList[0]))
                        {
                            ShowColoredLine("=========== indirection on a constant not allowed =======", ErrorColor);
                            return;
                        }
                        ExtraCodeLine.right = endList[0];
                        PrettyPrintCodeLine(ExtraCodeLine);
                        ClearExtraCodeLine();
                        
                        isIndirect = true;
                    }
                   
                    // Whenever a helper patched the main instruction, one nop separates the last
                    // patch from the patched instruction.
                    if (isIndirect)
                    {
                        ClearExtraCodeLine();
                        ExtraCodeLine.opcode = "nop";
                        ExtraCodeLine.left = "' required for next inst to work}";
                        PrettyPrintCodeLine(ExtraCodeLine);
                    }
                }
                else
                {
                    // Plain source with a patched destination: one token must remain, and the same
                    // nop precedes the main instruction.
                    if (endList.Count != 1)
                    {
                        this.SyntaxError();
                        return;
                    }
                    if (isIndirect)
                    {
                        ClearExtraCodeLine();
                        ExtraCodeLine.opcode = "nop";
                        ExtraCodeLine.left = "' required for next inst to work}";
                        PrettyPrintCodeLine(ExtraCodeLine);
                    }
                    // Appending keeps a '#' already placed by an explicit pound sign.
                    MainCodeLine.right += endList[0];
                }
                
                // The main instruction prints last, under its generated label, after all helper
                // lines.
                PrettyPrintCodeLine(MainCodeLine);
                return;
               
            }
            
            this.SyntaxError();
        }

        /// <summary>
        /// Turns an assignment into an instruction: the first assignment operator becomes a comma
        /// and selects the opcode, a numeric or literal constant source gets '#', and the opcode is
        /// put in front before ProcessExpandedOpcodes runs. For example x += 5 becomes add x , # 5,
        /// printed as add x, #5, or adds when x is signed. A subroutine call on the right, as in y
        /// = f ( a ), first emits the call and then assigns from f_result.
        /// </summary>
        private void ProcessSimpleSubstitutionStatements()
        {
            string mathOperator = "";
            
            // expecting 'a = b', all other cases have been processed elsewhere
            // replace the math operator with a comma and then process as a normal instruction
            int ndx = 0;
            for (; ndx < LineParts.Count; ndx++)
            {
                if (SubstitutionOperators.Contains(LineParts[ndx]))
                {
                    mathOperator = LineParts[ndx];
                    LineParts[ndx] = ",";
                    if (ndx + 1 >= LineParts.Count)
                    {
                        ShowColoredLine("=========== missing right operand =======================",ErrorColor);
                        return;
                    }
                    // Only numeric literals and built-in literal constants get '#' here; other
                    // named constants get it later in ProcessExpandedOpcodes.
                    if (IsAConstant(LineParts[ndx + 1]) || ListContainsCaseInsensitive ( LiteralConstants, LineParts[ ndx + 1] ))
                    {
                        // make it a pointer
                        LineParts.Insert (ndx+1, "#");
                    }
                    else
                        if (IsSubroutineName(LineParts[ndx + 1]))
                        {
                            // Saves the tokens up to the comma, e.g. y and ',', and adds the
                            // result name, so that after the call the line can be rebuilt as y ,
                            // f_result.
                            List<string> holdingList = new List<string>();
                            for (int ndx2 = 0; ndx2 < ndx + 1; ndx2++)
                                holdingList.Add (LineParts[ndx2]);

                            string returnCode = LineParts[ndx + 1] + "_result";
                            holdingList.Add (returnCode);

                            // A sub declared void has no result entry, so f_result exists only for
                            // subs that return a value; the lookup ignores case.
                            if (! ListContainsCaseInsensitive(SubroutineParameterNames, returnCode ))
                            {
                                ShowColoredLine("=========== void subroutine used - need nonvoid here ====",ErrorColor);
                                return;
                            }    


                            // Leaves just f ( a ) for ProcessSubroutineCall, which prints the
                            // parameter moves and the call.
                            LineParts.RemoveRange (0, ndx+1);

                            this.ProcessSubroutineCall ();
                            // Clearing afterwards keeps the call's fields from carrying into the
                            // following mov.
                            ClearMainCodeLine();

                            LineParts.Clear();
                            for (int ndx2 = 0; ndx2 < holdingList.Count; ndx2++)
                                LineParts.Add(holdingList[ndx2]);
                        }
                    // Only the first assignment operator is converted.
                    break;
                }
            }

            string opcode = "";
            bool needSignedOpcode = false;

            // mathOperator stays empty when no operator was found above, which ends at the default
            // error.
            switch (mathOperator)
            {
                case "=":
                    opcode = "mov";
                    break;
                case "+=":
                    opcode = "add";
                    needSignedOpcode = true;
                    break;
                case "-=":
                    opcode = "sub";
                    needSignedOpcode = true;
                    break;
                case "&=":
                    opcode = "and";
                    break;
                case "|=":
                    opcode = "or";
                    break;
                case "<<":
                    opcode = "shl";
                    break;
                case ">>":
                    opcode = "shr";
                    break;

                case "^=":
                    opcode = "xor";
                    break;

                default:
                    ShowColoredLine("=========== unknown substitution operator ===============",ErrorColor);
                    return;
                    
            }


          
            {
                // Only add and sub have signed forms, adds and subs. Any operand in the signed
                // list switches the opcode, whatever the case it is written in.
                if (needSignedOpcode)
                    for (ndx = 0; ndx < LineParts.Count; ndx ++)
                        if (ListContainsCaseInsensitive(SignedVars, LineParts[ndx]))
                        {
                            opcode += "s";
                            break;
                        }
                // Putting the opcode in front makes the tokens read like a written instruction,
                // e.g. mov x , # 5.
                LineParts.Insert(0, opcode);
                
                
                this.ProcessExpandedOpcodes();
            }
        }

        /// <summary>
        /// Sets TopBlanks or EndBlanks from the first argument; a missing or non-numeric argument
        /// is caught and reported, and the previous value stays.
        /// </summary>
        private void ProcessBlankLineStatements()
        {
            try
            {
                if (LineParts[0].ToLower() == "numtopblanklines")
                {
                    this.TopBlanks = int.Parse(LineParts[1]);
                }
                else
                    if (LineParts[0].ToLower() == "numbottomblanklines")
                    {
                        this.EndBlanks = int.Parse(LineParts[1]);
                    }
                    else
                        ShowColoredLine("!!! DoBlankLines() called with reserved word of " + LineParts[0],ErrorColor);
            }
            catch
            {
                ShowColoredLine("=========== above statement is missing a parameter ======",ErrorColor);
            }
        }

        /// <summary>
        /// Same pattern for indentgencode, which sets the spaces printed before each generated
        /// line.
        /// </summary>
        private void ProcessIndentStatements()
        {

            try
            {
                if (LineParts[0].ToLower() == "indentgencode")
                {
                    this.CodeIndent = int.Parse(LineParts[1]);
                }
                else
                {
                    ShowColoredLine("!!! ProcessIndents() called with reserved word of " + LineParts[0],ErrorColor);
                }
            }
            catch
            {
                ShowColoredLine("=========== above statement is missing a parameter ======",ErrorColor);
            }
        }

        /// <summary>
        /// True when a name has the sub_param form for a declared sub: the part before the first
        /// underscore, such as f in f_count, is compared case-insensitively with the declared
        /// names. A name without an underscore returns false at once.
        /// </summary>
        private bool HasSubroutineParameterSyntax(string varName)
        {
            char[] separators = new char[] { '_' };
            if (varName.IndexOf('_') < 0)
                return false;
            
             
            string[] splitStrings;
            splitStrings = varName.Split(separators, StringSplitOptions.RemoveEmptyEntries);
            for (int ndx = 0; ndx < SubroutineNamesAndParams.Count; ndx++)
                if (splitStrings[0].ToLower() == SubroutineNamesAndParams[ndx][0].ToLower())
                { 
                    return true;
                }
            return false;
        }
        
        /// <summary>
        /// Closes a code section by emitting the data it needs and forgetting section state. In
        /// order it reserves the temporary if used, reports unbalanced if or case blocks, moves to
        /// the next temporary name, emits res 1 for every subroutine parameter and result,
        /// allocates automatic variables and then arrays, and clears these lists. The subroutine
        /// list is cleared only after the variable loop, which needs it to flag undeclared
        /// parameters.
        /// </summary>
        private void ProcessEndOfCodeSection()
        {

            // The temporary is in VariableNames only if a patching path used it in this section.
            if (VariableNames.Contains (TempReg1))
            {
                ClearExtraCodeLine();
                // The label column is widened by 12 while allocations print so longer names stay
                // aligned, then restored.
                CodeFieldWidth[0] += 12;

                ExtraCodeLine.label = TempReg1;
                ExtraCodeLine.opcode = "res";
                ExtraCodeLine.left = "1  ' temporary needed by AAC";
                PrettyPrintCodeLine(ExtraCodeLine);

                CodeFieldWidth[0] -= 12;
                VariableNames.Remove(TempReg1);
            }

            // An unbalanced block is reported once and its level set to 0, so the next section
            // starts at the outer level.
            if (IfLevel != 0)
            {
                ShowColoredLine("=========== unmatched if endif statements ===============", ErrorColor);
                IfLevel = 0;
            }

            if ( CaseLevel != 0)
            {
                ShowColoredLine("=========== unmatched case endcase statements ===========", ErrorColor);
                CaseLevel = 0;
            }
            // The next section uses a new temporary, e.g. aacT2 after aacT1.
            CurrentTempIndex ++;
            TempReg1 = "aacT" + CurrentTempIndex.ToString();
            
            if (SubroutineNamesAndParams.Count > 0)
            {
                ShowColoredLine("'", CodeColor);
                ShowColoredLine("' Auto generated subroutine parameters.....", CodeColor);
                ShowColoredLine("'", CodeColor);

            }
            for (int ndx = 0; ndx < SubroutineNamesAndParams.Count; ndx++)
            {
                CodeFieldWidth[0] += 12;
                for (int ndx2 = 1; ndx2 < SubroutineNamesAndParams[ndx].Count; ndx2++)
                {
                    ClearExtraCodeLine();

                    // For [f, result, a, b] this yields f_result, f_a and f_b, the names that
                    // calls assign to.
                    ExtraCodeLine.label = SubroutineNamesAndParams[ndx][0] + "_" + SubroutineNamesAndParams[ndx][ndx2];
                    ExtraCodeLine.opcode = "res";
                    ExtraCodeLine.left = "1";
                    PrettyPrintCodeLine(ExtraCodeLine);
                   

                }
                CodeFieldWidth[0] -= 12;
            }
            

           




            // An optional noautovariables argument suppresses the variable allocation; any other
            // argument is reported and allocation still happens.
            bool showVariables = true;
            if (LineParts.Count > 1)
            {
                if (LineParts[1].ToLower() == "noautovariables")
                    showVariables = false;
                else
                {
                    ShowColoredLine("===== Unrecognized parameter in above statement =========", ErrorColor);

                }
            }
            // The header lines are printed only before the first allocated name, so nothing
            // appears if every name was user declared.
            bool firstTime = true;
            if (showVariables)
            {
                CodeFieldWidth[0] += 12;
                for (int ndx = 0; ndx < VariableNames.Count; ndx++)
                {
                    // Names the user reserved on their own line are skipped so they are not
                    // defined twice.
                    if (ListContainsCaseInsensitive(UserDeclaredNames, VariableNames[ndx]))
                        continue;
                    
                    if (firstTime)
                    {
                        ShowColoredLine("'", CodeColor);
                        ShowColoredLine("' Auto generated variable allocation.....", CodeColor);
                        ShowColoredLine("'", CodeColor);
                        firstTime = false;

                    }
                    
                    // check for subroutine parameters not declared
                    if (HasSubroutineParameterSyntax(VariableNames[ndx]))
                    {
                        // The name looks like a parameter of a declared sub but was not declared
                        // as one; it is still allocated as an ordinary variable after the warning.
                        ShowColoredLine("===== Warning: undeclared subroutine parameter ==========", ErrorColor);
                    }

                
                    ClearExtraCodeLine();

                    ExtraCodeLine.label = VariableNames[ndx];
                    ExtraCodeLine.opcode = "res";
                    ExtraCodeLine.left = "1";
                    PrettyPrintCodeLine(ExtraCodeLine);
                }
                CodeFieldWidth[0] -= 12;

            }
            SubroutineNamesAndParams.Clear();


            firstTime = true;
            CodeFieldWidth[0] += 12;
            for (int ndx = 0; ndx < ArrayNames.Count; ndx++)
            {
                if (ListContainsCaseInsensitive(UserDeclaredNames, ArrayNames[ndx]))
                    continue;

                if (firstTime)
                {
                    ShowColoredLine("'", CodeColor);
                    ShowColoredLine("' Auto generated array allocation.....", CodeColor);
                    ShowColoredLine("'", CodeColor);
                    firstTime = false;

                }
                ClearExtraCodeLine();

                // Each array gets res with its size text copied as written in the declaration.
                ExtraCodeLine.label = ArrayNames[ndx];
                ExtraCodeLine.opcode = "res";
                ExtraCodeLine.left = ArraySizes[ndx] + "  ' size is from array declaration";
                PrettyPrintCodeLine(ExtraCodeLine);
            }
            CodeFieldWidth[0] -= 12;

            VariableNames.Clear();
            ArrayNames.Clear();
            ArraySizes.Clear();

            UserDeclaredNames.Clear();
        }

        /// <summary>
        /// codefieldwidths takes exactly four space-separated integers and replaces all column
        /// widths. Written with commas the count is wrong and the statement is refused; a
        /// non-numeric value makes int.Parse throw, which ProcessSourceFile reports.
        /// </summary>
        private void ProcessFormattingStatements()
        {
            
            if (LineParts[0].ToLower() == "codefieldwidths")
            {
                
                LineParts.RemoveAt(0);

                if (LineParts.Count == 4)
                {
                    CodeFieldWidth = LineParts.ConvertAll(int.Parse);
                }
                else
                {
                    ShowColoredLine("=========== codeFieldWidths requires four parameters ====", ErrorColor);
                }
            }
            else
                ShowColoredLine("!!! ProcessFormatting() called with reserved word of " + LineParts[0], ErrorColor);
        }

        private void SyntaxError()
        {
            
            ShowColoredLine("=========== syntax error in above statement =============",ErrorColor);
        }

        /// <summary>
        /// Stores a declaration unless a sub of the same name, ignoring case, exists, and records
        /// sub_param names for every entry after the name, including result. The sub name is
        /// lowercased but parameters are not, so [F, result, A] records f_result and f_A.
        /// </summary>
        private void AddToSubroutineList( List<string> nameList)
        {
            for (int ndx = 0; ndx < SubroutineNamesAndParams.Count; ndx++)
            {
                if (SubroutineNamesAndParams[ndx][0].ToLower() == nameList[0].ToLower())
                {
                    ShowColoredLine("=========== duplicate subroutine name ===================", ErrorColor);
                    return;
                }
            }
            SubroutineNamesAndParams.Add(nameList);

            string subName = nameList[0].ToLower();
            for (int ndx = 1; ndx < nameList.Count; ndx++)
            {
                SubroutineParameterNames.Add(subName + "_" + nameList[ndx]);
            }
        }

        

        /// <summary>
        /// declaresub expects a fixed shape: an optional void, the name, '(' and a comma-separated
        /// list of names ending with ')' as the last token. beginsub prints the sub's name as a
        /// label, and endsub prints a ret labelled name_ret; both need the sub declared earlier in
        /// the section.
        /// </summary>
        private void ProcessSubroutineStatements()
        {
            // this is where we need to build up the subroutine list of arguments and
            // return names

            // Synax is partially hardcoded due to the trouble parsing brackets and spaces

            // declareSub [void] subName ( [returnName  arg1,arg2] , etc 
            if (LineParts[0].ToLower() == "declaresub")
            {
                List<string> nameList = new List<string>();
                try
                {
                    int index = 1;
                    // A void sub stores no result entry; otherwise result follows the name, so
                    // declaresub f ( a ) gives [f, result, a] and declaresub void g ( a ) gives
                    // [g, a].
                    if (LineParts[index].ToLower() == "void")
                    {
                        index ++;
                        nameList.Add (LineParts[index]);
                    }
                    else
                    {
                        nameList.Add(LineParts[index]);
                        nameList.Add("result");
                    }
                    index ++;
                    if (LineParts[index] != "(" )
                    {
                        this.SyntaxError();
                        return;
                    }
                    
                
                    int ndx;
                    // Both ndx and index start at the first token after '('.
                    for (ndx = index = index + 1; ndx < LineParts.Count; ndx++)
                    {
                        if (LineParts[ndx] == ")")
                        {
                            if (ndx != LineParts.Count - 1)
                            {
                                this.SyntaxError();
                                return;
                            }
                            AddToSubroutineList(nameList);
                            
                            // done
                            return;
                        }
                        else
                            if (IsVariableName(LineParts[ndx]))
                            {
                                nameList.Add(LineParts[ndx]);
                                // Each parameter must be followed by ',' or ')', and a comma
                                // directly before ')' is refused. On a comma ndx steps past it so
                                // the loop increment lands on the next name. Running past the end
                                // of the tokens throws, and the catch reports it as a syntax
                                // error.
                                if (LineParts[ndx + 1] == "," || LineParts[ndx + 1] == ")")
                                {
                                    if (LineParts[ndx + 1] == ",")
                                    {
                                        if (LineParts[ndx + 2] == ")")
                                        {
                                            this.SyntaxError();
                                            return;
                                        }
                                        else ndx++;
                                    }
                                }
                                else
                                {
                                    this.SyntaxError();
                                    return;
                                }
                            }
                            else
                            {
                                this.SyntaxError();
                                return;
                            }
                            
                    }
                }
                catch
                {
                    ShowColoredLine("=========== syntax error in above statement =============",ErrorColor);
                    return;
                    
                }
            }
            else
                if (LineParts[0].ToLower() == "beginsub")
                {
                    if (LineParts.Count != 2)
                    {
                        ShowColoredLine("=========== beginsub takes only one parameter ===========",ErrorColor);
                        return;
                    }
                    for (int ndx = 0; ndx < SubroutineNamesAndParams.Count; ndx++)
                        if (SubroutineNamesAndParams[ndx][0].ToLower ()== LineParts[1].ToLower())
                        {
                            ClearExtraCodeLine();
                            // A line holding only the label, so the code that follows starts at
                            // the sub's name.
                            ExtraCodeLine.label = LineParts[1];
                            PrettyPrintCodeLine(ExtraCodeLine);
                            return;
                        }

                    ShowColoredLine("=========== the subroutine has not been declared yet ====",ErrorColor);
                   
                    return;
                }
                else if (LineParts[0].ToLower() == "endsub")
                {
                    if (LineParts.Count != 2)
                    {
                        ShowColoredLine("=========== endsub takes only one parameter ===========",ErrorColor);
                        return;
                    }
                    for (int ndx = 0; ndx < SubroutineNamesAndParams.Count; ndx++)
                        if (SubroutineNamesAndParams[ndx][0].ToLower() == LineParts[1].ToLower())
                        {
                            ClearExtraCodeLine();
                            // Labels the closing ret name_ret, the counterpart of the call #name
                            // emitted by ProcessSubroutineCall.
                            ExtraCodeLine.label = LineParts[1] + "_ret";
                            ExtraCodeLine.opcode = "ret";
                            PrettyPrintCodeLine(ExtraCodeLine);
                            return;
                        }
                    ShowColoredLine("=========== the subroutine has not been declared yet ====",ErrorColor);
                    return;
                }
                else
            ShowColoredLine("=========== invalid statement type ======================",ErrorColor);

        }

        /// <summary>
        /// Returns sub_param for the 1-based parameterNumber, skipping the result entry. The
        /// post-decrement tests the 1-based number and leaves a 0-based index: for [f, result, a,
        /// b], number 2 becomes index 1 and yields f_b. Returns ??? for a number below 1, an
        /// unknown sub, or a number past the last parameter.
        /// </summary>
        private string ComposeSubroutineParameterName (string subName, int parameterNumber)
        {
            // If a Subroutine is a form declaresub sub(arg1,arg2...), parameterNumber must be >= 1 or this
            // function returns an error
            if (parameterNumber -- < 1)
                return "???";

            for (int ndx = 0; ndx < SubroutineNamesAndParams.Count; ndx++)
                if (subName.ToLower () == SubroutineNamesAndParams [ndx][0].ToLower ())
                {
                    List<string> paramNames = new List<string>();
                    for (int ndx2 = 0; ndx2 < SubroutineNamesAndParams[ndx].Count; ndx2++)
                        paramNames.Add(SubroutineNamesAndParams[ndx][ndx2]);

                    // Drops the name, then result if present, leaving only the parameters.
                    paramNames.RemoveAt(0);
                    if (paramNames.Count > 0 && paramNames[0] == "result")
                        paramNames.RemoveAt(0);
                    
                    
                    if (parameterNumber < paramNames.Count)
                    {
                        return subName + "_" + paramNames[parameterNumber];
                    }
                }
                    

            return "???";
        }
      
        /// <summary>
        /// Translates f ( a , 5 ) into one assignment per argument followed by call #f. Each
        /// argument's tokens are gathered after a parameter name and '=', and the gathered
        /// assignment goes to ProcessSimpleSubstitutionStatements at a top-level comma or at the
        /// closing parenthesis. With declaresub f ( p , q ) this prints mov f_p, a, then mov f_q,
        /// #5, then call #f. Parentheses nested in an argument are counted and copied through.
        /// </summary>
        private void ProcessSubroutineCall()
        {
            
            // this assumes that the subroutine has already been declared, since any 
            // subroutine that needs a parameter will use this procedure, and parameters
            // have to be defined before use, and currently default parameters are not supported
            // by the language
            
            // we are expecting 'subName [ = return ] ([param [=value][,param[=value]...])'
            List<string> savedLineParts = new List<string> ();

            // A copy is scanned because LineParts is cleared and rebuilt for each argument.
            for (int ndx = 0; ndx < LineParts.Count; ndx++)
                savedLineParts.Add (LineParts[ndx]);


            int ndx2 = 1; // skip the first name and go to a potential left paren
            int parameterCount = 0;
            int parenCounter = 0;
            string curSubName = "";

            if (savedLineParts.Count < 2)
            {
                ShowColoredLine("=========== missing left parentheses ====================", ErrorColor );
                return;
            }
            while (true)
            {
                
                // done if: 
                // 1) end of list occurs without extra right parens
                // 2) right paren is at end in ordered lists
                
                if (ndx2 >= savedLineParts.Count)
                {
                    ShowColoredLine("=========== syntax error in above statement =============", ErrorColor);
                    return;
                }


                if (savedLineParts[ndx2] == ")")
                {
                    parenCounter --;
                    if (parenCounter == 0)
                    {
                        // More than two tokens means an argument follows the parameter name and
                        // '='; an empty f ( ) emits no assignment.
                        if (LineParts.Count > 2) // 2 words are subr name and '='
                        {
                            ProcessSimpleSubstitutionStatements();
                            // this is better done in ProcessSimpleSub
                            ClearMainCodeLine();
                        }
                        break;
                    }
                    else
                    {
                        if (parenCounter < 0)
                        { 
                            ShowColoredLine("=========== unmatched parentheses =======================", ErrorColor);
                            return;
                        }
                        LineParts.Add(savedLineParts[ndx2]);
                        ndx2++;
                        continue;
                    }
                }
                else
                    if (savedLineParts[ndx2] == "(")
                    {
                        parenCounter++;

                        // On the call's own '(' the sub name is taken from the token before it and
                        // the first parameter assignment is started.
                        if (parenCounter == 1) // we just found the left paren of the sub
                        {
                            // assign the next instruction as the assignment of the 
                            // next parameter of the subroutine
                            curSubName = savedLineParts[ndx2 - 1];
                            parameterCount++;
                            LineParts.Clear();

                            // get the next param of the called sub
                            string aParam = ComposeSubroutineParameterName (curSubName, parameterCount);

                            // "f ( )" passes no argument, so it needs no parameter.
                            if (aParam == "???" && savedLineParts.IndexOf(")", ndx2) != ndx2 + 1)
                            {
                                ShowColoredLine("=========== no such parameter in following line =========", ErrorColor);
                            }
                            LineParts.Add(aParam);

                            LineParts.Add("=");
                        }
                        else
                            LineParts.Add("(");
                        ndx2++;
                        continue;
                    }
                    else
                        if (savedLineParts[ndx2] == ",")
                        {
                            if (parenCounter == 1) // this is a comma that separates params in the sub call
                            {
                                // the previous instruction should complete the assignment to the currently
                                // scanned parameter, process it as normal 
                                if (LineParts.Count > 2)
                                {
                                    this.ProcessSimpleSubstitutionStatements();

                                    // this is better done in ProcessSimpleSub
                                    ClearMainCodeLine();

                                }
                                ndx2++;

                                parameterCount ++;
                                LineParts.Clear();

                                // get the next param of the called sub
                                string aParam = ComposeSubroutineParameterName (curSubName, parameterCount);

                                if (aParam == "???")
                                {
                                    ShowColoredLine("=========== no such parameter in following line =========", ErrorColor);

                                }

                                LineParts.Add(aParam);

                                LineParts.Add("=");
                            }
                            else
                            {
                                LineParts.Add(",");
                                ndx2++;
                            }
                            continue;
                        }
                    // so we add the character/word in to the line
                        else
                            LineParts.Add(savedLineParts[ndx2++]);

            }
            // The call itself, with #name as one token so AddVariableNameToList skips it.
            LineParts.Clear();
                
            LineParts.Add("call");
            LineParts.Add("#" + savedLineParts[0]);
            
            ProcessExpandedOpcodes();
        }


        // it is not necessary that labels precede the command, so we have to do our own here and not rely on spin
        private void ProcessConstantsStatement()
        {
            // Adds every token after the keyword except commas, so symbolicconstants size , mask
            // adds size and mask. finishcodesection does not clear NamedConstants, so the names
            // stay known for the rest of the pass.
            LineParts.RemoveAt(0); // dont need linePart[0] to be the command anymore
            foreach (string con in LineParts)
            {
                if (con == ",")
                    continue;
                else
                    NamedConstants.Add(con);
            }
        }

        
        /// <summary>
        /// Adds every token after the keyword except commas to SignedVars; like constants, these
        /// persist across code sections for the rest of the pass.
        /// </summary>
        private void ProcessSignedStatement()
        {
            LineParts.RemoveAt(0); 
            foreach (string var in LineParts)
            {
                if (var == ",")
                    continue;
                else
                    SignedVars.Add (var);
            }
        }

        

        /// <summary>
        /// Consumes groups of four tokens, name [ size ], each optionally preceded by a comma;
        /// array buf [ 16 ] , tbl [ 4 ] records both arrays with sizes 16 and 4. It stops at the
        /// first malformed or duplicate entry, keeping the arrays recorded before it.
        /// </summary>
        private void ProcessArrayStatements()
        {
            // synax is 'array foo [bar] , foo2 [bar2] ' ,  etc
            LineParts.RemoveAt(0); // dont need linePart[0] to be the command anymore
            while (true)
            {
                if (LineParts[0] == ",")
                    LineParts.RemoveAt(0);
                if (LineParts.Count < 4)
                {
                    ShowColoredLine("=========== syntax error in above statement =============",ErrorColor);
                    break;
                }
                
                if (LineParts[1] != "[" || LineParts[3] != "]" )
                {
                    ShowColoredLine("=========== missing [ or ] in array element =============",ErrorColor);
                    break;
                }
                if (ListContainsCaseInsensitive(ArrayNames, LineParts[0]))
                {
                    ShowColoredLine("=========== duplicate array declaration =================", ErrorColor);
                    break;
                }
                
                ArrayNames.Add(LineParts[0]);
                ArraySizes.Add(LineParts[2]);

                LineParts.RemoveAt(0);
                LineParts.RemoveAt(0);
                LineParts.RemoveAt(0);
                LineParts.RemoveAt(0);
                if (LineParts.Count <= 0)
                    break;

            }
        }
        
        
        
        
        /// <summary>
        /// True if any operand is a signed variable. The token after each '[' is skipped, so a
        /// signed index such as s in buf [ s ] does not make the comparison signed.
        /// </summary>
        private bool NeedSignedOpcode()
        {
            for (int ndx = 0; ndx < LineParts.Count; ndx++)
            {
                if (ListContainsCaseInsensitive(SignedVars, LineParts[ndx]))
                    return true;
                if (LineParts[ndx] == "[")
                    ndx++;  // skip past '[' keeps us from reading into array elements,
            }
            return false;
            
        }
        
        /// <summary>
        /// Emits a compare and a conditional jump to the loop label with the given number. Unlike
        /// DoIfStatement it uses the positive condition, so the jump is taken when the test holds:
        /// exitif x == 0 in a loop whose exit number is 8 prints cmp x, #0 wc,wz and then if_e jmp
        /// #aac8. The keyword token is overwritten with cmp or cmps.
        /// </summary>
        private void DoLoopComparisonStatement(int labelIndex)
        {
            // this process assumes a jump to change the top level goto into a 
            // jump to the end of a loop. True or false in code determine the direction 
            // of the jump



            if (NeedSignedOpcode ())

                LineParts[0] = "cmps";
            else
                LineParts[0] = "cmp";


            // search the line for the comparison operator;

            int compareIndex = -1;
            int ndx = 0;
            // Only the first comparison operator is used.
            for (; ndx < LineParts.Count; ndx++)
            {
                if (ComparisonOperators.Contains(LineParts[ndx]))
                {
                    compareIndex = ndx;
                    break;
                }
            }
            if (compareIndex < 0)
            {
                this.SyntaxError();
            }
            else // have a compare op at ndx 
            {
                string compareString = "";  // find the corresponding string
                ndx = 0;
                for (; ndx < ComparisonOperators.Count; ndx++)
                {
                    if (ComparisonOperators[ndx] == LineParts[compareIndex])
                    {
                        compareString = PositiveCompareConditions[ndx];
                         break;
                    }
                }
                // replace the comparison operator with a comma, so that the cmp or cmps will generate a
                // proper statement
                LineParts[compareIndex] = ",";

                if (SyntaxErrorIfLinePartsCountLessThan(compareIndex + 2))
                {
                    this.SyntaxError();
                    return;
                }

                // assume that the right operand is a constant and insert a pound sign '#' after the comma

                if (IsAConstant(LineParts[compareIndex + 1]))
                {
                    LineParts.Insert(compareIndex + 1, "#");
                }

                // for all cases add wz and wc to the cmp/cmps instruction
                LineParts.Add("wc");
                LineParts.Add(",");
                LineParts.Add("wz");



                // now process the compare instruction 
                this.ProcessExpandedOpcodes();


                // add the appropriate jmp to the loop label since we
                // should have the appropriate compare with wc and wz
                string targetLabel = "#" + AAClabelPrefix + labelIndex.ToString();
                
                ClearExtraCodeLine();
                ExtraCodeLine.cond = compareString;
                ExtraCodeLine.opcode = "jmp";
                ExtraCodeLine.left = targetLabel;

                PrettyPrintCodeLine(ExtraCodeLine);
            }

        }

        /// <summary>
        /// Emits the compare and a jump taken when the test fails. With changeLevel set, as for if,
        /// a new level gets two fresh labels: with CurrentLabelIndex 3 the failure target is aac3
        /// and the exit aac4, and if x &lt; 5 prints cmp x, #5 wc,wz followed by if_ae jmp #aac3.
        /// elseif passes false to reuse the current level.
        /// </summary>
        private void DoIfStatement(bool changeLevel)
        {
            if (changeLevel)
            { 
                IfLevel ++;
                // allocate new if instances if we need to
                if (IfTargLabels.Count < IfLevel)
                    IfTargLabels.Add("");

                if (IfExitLabels.Count < IfLevel)
                    IfExitLabels.Add("");

                if (IfElseCount.Count < IfLevel)
                    IfElseCount.Add(0);



                // Failure target first, exit label second, each taking the next index.
                IfTargLabels[IfLevel - 1] = AAClabelPrefix + CurrentLabelIndex.ToString();
                CurrentLabelIndex ++;

                IfExitLabels[IfLevel - 1] = AAClabelPrefix + CurrentLabelIndex.ToString();
                CurrentLabelIndex ++;


                IfElseCount[IfLevel - 1] = 0;
            }



            if (NeedSignedOpcode ())
                LineParts[0] = "cmps";
            else
                LineParts[0] = "cmp";

            // search the line for the comparison operator;

            int compareIndex = -1;
            int ndx = 0;
            for (; ndx < LineParts.Count; ndx++)
            {
                if (ComparisonOperators.Contains(LineParts[ndx]))
                {
                    compareIndex = ndx;
                    break;
                }
            }
            // The level was already opened above even when no operator is found.
            if (compareIndex < 0)
            {
                ShowColoredLine("=========== invalid comparison operator =================",ErrorColor);
            }
            else // have a compare op at ndx 
            {
                string compareString = "";  // find the corresponding string
                ndx = 0;
                for (; ndx < ComparisonOperators.Count; ndx++)
                {
                    if (ComparisonOperators[ndx] == LineParts[compareIndex])
                    {
                        compareString = InverseCompareConditions[ndx];
                        break;
                    }
                }
                // replace the comparison operator with a comma, so that the cmp or cmps will generate a
                // proper statement
                LineParts[compareIndex] = ",";

                if (SyntaxErrorIfLinePartsCountLessThan(compareIndex + 2))
                { 
                    ShowColoredLine("=========== missing right operand =======================",ErrorColor);
                    return;
                }

                // insert a pound sign '#' after the comma - rvalue is variable or named constant

                if (IsAConstant(LineParts[compareIndex + 1]))
                {
                    LineParts.Insert(compareIndex + 1, "#");
                }
                
                // for all cases add wz and wc to the cmp/cmps instruction
                LineParts.Add("wc");
                LineParts.Add(",");
                LineParts.Add("wz");
                
                

                // now process the compare instruction 
                this.ProcessExpandedOpcodes();
                
                // add the appropriate jmp to the end of the if statement

                string targetLabel = "#" + this.IfTargLabels[IfLevel - 1];


                ClearExtraCodeLine();
                ExtraCodeLine.cond = compareString;

                ExtraCodeLine.opcode = "jmp";
                ExtraCodeLine.left = targetLabel;

                PrettyPrintCodeLine(ExtraCodeLine);
               
            }
            
        }

        /// <summary>
        /// if opens a level; elseif ends the previous arm with a jump to the exit, labels its own
        /// compare with the old failure target and takes a new one; else ends the arm, places the
        /// failure target and empties it; endif places any target still pending and then the exit
        /// label. For if, else, endif with labels aac3 and aac4 the layout is the test jumping to
        /// aac3, the first arm, jmp #aac4, aac3, the second arm, aac4.
        /// </summary>
        private void ProcessIfStatements()
        {
            if (LineParts[0].ToLower() == "if")
            {
                DoIfStatement(true);
            }
            else if (LineParts[0].ToLower() == "endif")
            {
                // Lowered before the check, so an unmatched endif leaves IfLevel at -1 until
                // finishcodesection resets it.
                this.IfLevel --;
                if (IfLevel < 0)
                { 
                    ShowColoredLine("============ unmatched if and endif statements =================",ErrorColor);
                    return;
                }
                
                // Empty when an else already placed the label; otherwise the failure target still
                // needs placing, ahead of the exit label.
                if (IfTargLabels[IfLevel] != "")
                {
                    ClearExtraCodeLine();
                    ExtraCodeLine.label = IfTargLabels[IfLevel];
                    PrettyPrintCodeLine(ExtraCodeLine);
                }

                ClearExtraCodeLine();
                ExtraCodeLine.label = IfExitLabels[IfLevel];
                PrettyPrintCodeLine(ExtraCodeLine);
                
            }
            else if (LineParts[0].ToLower() == "elseif")
            {
                if (IfElseCount[IfLevel-1] != 0)
                {
                    ShowColoredLine("============ elseif has been preceded by an else ===============",ErrorColor);
                    return;
                }
                ClearExtraCodeLine();
                ExtraCodeLine.opcode = "jmp";
                ExtraCodeLine.left = "#" + IfExitLabels[IfLevel-1];
                PrettyPrintCodeLine(ExtraCodeLine);

                // MainCodeLine is not cleared by DoIfStatement or ProcessExpandedOpcodes, so this
                // label lands on the new compare and a failed earlier test arrives at this
                // elseif's test.
                MainCodeLine.label = IfTargLabels[IfLevel - 1];
                IfTargLabels[IfLevel - 1] = AAClabelPrefix + CurrentLabelIndex.ToString();
                CurrentLabelIndex++;


                LineParts[0] = "if";
                DoIfStatement(false);

            }
            else if (LineParts[0].ToLower() == "else")
            {
                // if we have had an else already that is an error
                IfElseCount[IfLevel -1] ++;
                if (IfElseCount[IfLevel - 1] > 1)
                { 
                    ShowColoredLine("============ multiple else statements ==========================",ErrorColor);
                    return;
                }
                

                ClearExtraCodeLine();                
                ExtraCodeLine.opcode = "jmp";
                ExtraCodeLine.left = "#" + this.IfExitLabels[IfLevel - 1];
                PrettyPrintCodeLine(ExtraCodeLine);

                ClearExtraCodeLine();


                ExtraCodeLine.label = IfTargLabels[IfLevel - 1];
                // Emptying the target tells endif that it has already been placed.
                IfTargLabels[IfLevel - 1] = "";
                PrettyPrintCodeLine(ExtraCodeLine);
            }
            else ShowColoredLine("============ invalid if statement type =========================",ErrorColor);
        }



        /// <summary>
        /// loop prints its entry label and reserves the next number for the exit: with
        /// CurrentLabelIndex 7 it prints aac7, stacks 7 and 8 and leaves the index at 9. repeat
        /// jumps to the entry, exitloop to the exit, and endloop jumps to the entry, prints the
        /// exit label and pops both stacks. repeatif and exitif pass the entry or exit number to
        /// DoLoopComparisonStatement. Outside a loop Peek and Pop throw, which ProcessSourceFile
        /// reports.
        /// </summary>
        private void ProcessLoopStatements()
        {
            if (LineParts[0].ToLower() == "loop")
            { 
                ClearExtraCodeLine ();
                ExtraCodeLine.label = AAClabelPrefix + CurrentLabelIndex;
                PrettyPrintCodeLine(ExtraCodeLine);


                LoopEntryStack.Push(CurrentLabelIndex);
                LoopExitStack.Push(++CurrentLabelIndex);
                CurrentLabelIndex++;
                          
                
            }
            else if (LineParts[0].ToLower() == "repeat")
            {
                ClearExtraCodeLine();
                ExtraCodeLine.opcode = "jmp";
                ExtraCodeLine.left = "#" + AAClabelPrefix + LoopEntryStack.Peek();
                PrettyPrintCodeLine(ExtraCodeLine);

            }
            else if (LineParts[0].ToLower() == "endloop")
            {
                ClearExtraCodeLine();
                ExtraCodeLine.opcode = "jmp";
                ExtraCodeLine.left = "#" + AAClabelPrefix + LoopEntryStack.Peek();
                PrettyPrintCodeLine(ExtraCodeLine);

                ClearExtraCodeLine();
                ExtraCodeLine.label = AAClabelPrefix + LoopExitStack.Pop() ;
                PrettyPrintCodeLine(ExtraCodeLine);
                LoopEntryStack.Pop();
            }
            else if (LineParts[0].ToLower() == "exitloop")
            {
                ClearExtraCodeLine();
                ExtraCodeLine.opcode = "jmp";
                ExtraCodeLine.left = "#" + AAClabelPrefix + LoopExitStack.Peek() ;
                PrettyPrintCodeLine(ExtraCodeLine);
            }
            else if (LineParts[0].ToLower() == "repeatif")
            {
                DoLoopComparisonStatement(LoopEntryStack.Peek());
            }
            else if (LineParts[0].ToLower() == "exitif")
            {
                DoLoopComparisonStatement(LoopExitStack.Peek());
            }
            else if (LineParts[0].ToLower() == "goto")
            {
                // goto lbl and goto # lbl both print jmp #lbl, since '#' is a separate token and
                // is removed.
                if (LineParts[1] == "#")
                    LineParts.RemoveAt(1);

                if (LineParts.Count != 2)
                    ShowColoredLine("=========== goto takes a single operand =================",ErrorColor);
                else
                { 
                    
                    MainCodeLine.opcode = "jmp";
                    MainCodeLine.left = "#" + LineParts[1];
                    PrettyPrintCodeLine(MainCodeLine);
                }
            }
            else ShowColoredLine("============ invalid loop statement type =======================",ErrorColor);
        
        }

        /// <summary>
        /// case opens a level for one register; each is arm tests the register and on a mismatch
        /// jumps to the label where the next arm starts; otherwise begins the default arm, and
        /// endcase prints the exit label. Operands are first recorded for automatic allocation.
        /// Exactly one otherwise is required per case.
        /// </summary>
        private void ProcessCaseStatements()
        {
            ScanLinePartsForVariableNames();
            if (LineParts[0].ToLower() == "case")
            {
                if (LineParts.Count != 2)
                {
                    ShowColoredLine("============ case takes a register name as single argument =====",ErrorColor);
                    return;
                }

                if (IsVariableName(LineParts[1]))
                {
                    CaseRegNameStack.Push(LineParts[1]);
                    // The exit label is reserved now; with CurrentLabelIndex 10 it is aac10.
                    CaseExitStack.Push(AAClabelPrefix + CurrentLabelIndex.ToString());
                    CurrentLabelIndex ++;

                    CaseLevel ++;
                    if (CaseTargLabels.Count < CaseLevel)
                        CaseTargLabels.Add("");
                    if (CaseOtherwiseCount.Count < CaseLevel)
                        CaseOtherwiseCount.Add(0);


                    CaseTargLabels[CaseLevel - 1] = "";
                    CaseOtherwiseCount[CaseLevel - 1] = 0;

                }
                else
                {
                    ShowColoredLine("============ case needs a register name ========================",ErrorColor);
                }
            }
            else if (LineParts[0].ToLower() == "is")
            {
                if (CaseOtherwiseCount[CaseLevel - 1] != 0)
                {
                    ShowColoredLine("============ is was preceded by otherwise ======================",ErrorColor);
                    return;
                }
                LineParts.RemoveAt(0);



                if (LineParts.Count == 0)
                {
                    ShowColoredLine("============ is needs at least one argument ====================",ErrorColor);
                }
                else
                {
                    // From the second arm on, the previous arm ends with a jump to the exit, and
                    // its pending target label is printed on this arm's first compare.
                    if (CaseTargLabels[CaseLevel - 1] != "")
                    { 
                        ClearExtraCodeLine();
                        ExtraCodeLine.opcode = "jmp";
                        ExtraCodeLine.left = "#" + CaseExitStack.Peek();
                        PrettyPrintCodeLine(ExtraCodeLine);
                    }

                    ClearExtraCodeLine();


                    
                    ExtraCodeLine.label = CaseTargLabels[CaseLevel - 1];
                    CaseTargLabels[CaseLevel - 1] = AAClabelPrefix + CurrentLabelIndex.ToString();

                    CurrentLabelIndex ++;

                    string cmpInstr = "cmp";
                    if (ListContainsCaseInsensitive(SignedVars, CaseRegNameStack.Peek()))
                        cmpInstr += "s";

                    // Range form lo .. hi: two compares jump to the next-arm target when the
                    // register is below lo or above hi, so is 1 .. 5 gives cmp r, #1; if_b jmp;
                    // cmp r, #5; if_a jmp.
                    if (LineParts.Contains("..")) // syntax errors..
                    {
                        if (LineParts[1] != ".." || LineParts.Count != 3)
                        { 
                            ShowColoredLine("============ improper range construct ==========================",ErrorColor);
                            return;
                        }
                        if (!(IsAConstant(LineParts[0])||IsVariableName(LineParts[0])||IsANamedConstant(LineParts[0])) || !(IsAConstant(LineParts[2])||IsVariableName(LineParts[2])||IsANamedConstant(LineParts[2])))
                        {
                            ShowColoredLine("============ only constants or variables allowed here ==========",ErrorColor);
                            return;
                        }
                        ExtraCodeLine.opcode = cmpInstr;
                        ExtraCodeLine.left = CaseRegNameStack.Peek();
                        if (IsAConstant(LineParts[0]) || IsANamedConstant(LineParts[0]))
                            ExtraCodeLine.right = "#" + LineParts[0];
                        else
                            ExtraCodeLine.right = LineParts[0];
                        ExtraCodeLine.effects = "wz,wc";
                        PrettyPrintCodeLine(ExtraCodeLine);
                        ClearExtraCodeLine();
                        
                        ExtraCodeLine.cond = "if_b";
                        ExtraCodeLine.opcode = "jmp";
                        ExtraCodeLine.left = "#" + CaseTargLabels[CaseLevel - 1];
                        PrettyPrintCodeLine(ExtraCodeLine);
                        ClearExtraCodeLine();
                        
                        ExtraCodeLine.opcode = cmpInstr;
                        ExtraCodeLine.left = CaseRegNameStack.Peek();
                        if (IsAConstant(LineParts[2]) || IsANamedConstant(LineParts[2]))
                            ExtraCodeLine.right = "#" + LineParts[2];
                        else
                            ExtraCodeLine.right = LineParts[2];
                        ExtraCodeLine.effects = "wz,wc";
                        PrettyPrintCodeLine(ExtraCodeLine);
                        ClearExtraCodeLine();
                        
                        ExtraCodeLine.cond = "if_a";
                        ExtraCodeLine.opcode = "jmp";
                        ExtraCodeLine.left = "#" + CaseTargLabels[CaseLevel - 1];
                        PrettyPrintCodeLine(ExtraCodeLine);


                    }
                    else
                    {

                        // List form, such as is 3 7: the first compare is unconditional and later
                        // ones carry if_ne, so once a value matches the remaining compares are
                        // skipped and Z stays set; the final if_ne jmp leaves the arm only when no
                        // value matched. Values are separated by spaces, since a comma token fails
                        // the check.
                        while (LineParts.Count > 0)
                        {
                            if (!(IsAConstant(LineParts[0]) || IsVariableName(LineParts[0]) || IsANamedConstant (LineParts[0])))
                            {
                                ShowColoredLine("============ only constants or variables can be used here ======",ErrorColor);
                                return;
                            
                            }

                            ExtraCodeLine.opcode = cmpInstr;
                            ExtraCodeLine.left = CaseRegNameStack.Peek();
                            if (IsAConstant(LineParts[0]) || IsANamedConstant(LineParts[0]))
                                ExtraCodeLine.right = "#" + LineParts[0];
                            else
                                ExtraCodeLine.right = LineParts[0];
                            ExtraCodeLine.effects = "wz,wc";
                            PrettyPrintCodeLine(ExtraCodeLine);
                            LineParts.RemoveAt(0);
                            // Only the first compare carries the pending target label.
                            ExtraCodeLine.label = "";
                            
                            ExtraCodeLine.cond = "if_ne";
                        
                        }

                        // Reuses the if_ne condition left by the loop; right and effects are
                        // cleared so the jump prints without them.
                        ExtraCodeLine.opcode = "jmp";
                        ExtraCodeLine.left = "#" + CaseTargLabels[CaseLevel - 1];
                        ExtraCodeLine.right = "";
                        ExtraCodeLine.effects = "";
                        PrettyPrintCodeLine(ExtraCodeLine);
                    }

                }
            }
            else if (LineParts[0].ToLower() == "exitcase")
            {
                ClearExtraCodeLine();
                ExtraCodeLine.opcode = "jmp";
                ExtraCodeLine.left = "#" + CaseExitStack.Peek();
                PrettyPrintCodeLine(ExtraCodeLine);
            }
            else if (LineParts[0].ToLower() == "otherwise")
            {
                /* equivalence is:
                     jmp done   ' ends the arm above, as each is does
                 label X        ' target of the last is: only unmatched values get here
                     stuff
                 label done
                 */ 
                CaseOtherwiseCount[CaseLevel - 1] ++;
                if (CaseOtherwiseCount[CaseLevel - 1] > 1)
                { 
                    ShowColoredLine("============ duplicate otherwise found =========================",ErrorColor);
                    return;
                }

                // Ends the previous arm as is does, then places the last pending target so
                // unmatched values reach the default arm.
                if (CaseTargLabels[CaseLevel - 1] != "")
                { 
                    ClearExtraCodeLine();
                    ExtraCodeLine.opcode = "jmp";
                    ExtraCodeLine.left = "#" + CaseExitStack.Peek();
                    PrettyPrintCodeLine(ExtraCodeLine);
                }

                ClearExtraCodeLine();
                ExtraCodeLine.label = CaseTargLabels[CaseLevel - 1] ;
                PrettyPrintCodeLine(ExtraCodeLine);

                CaseTargLabels[CaseLevel - 1] = AAClabelPrefix + CurrentLabelIndex.ToString();

                CurrentLabelIndex ++;
                
            }
            else if (LineParts[0].ToLower() == "endcase")
            {
                // Lowered first so it indexes the slot of the case being closed.
                CaseLevel --;
                if (CaseOtherwiseCount[CaseLevel] != 1)
                { 
                    ShowColoredLine("============ missing or duplicate otherwise statements =========",ErrorColor);
                    return;
                }

                ClearExtraCodeLine();
                ExtraCodeLine.label = CaseExitStack.Pop();
                CaseRegNameStack.Pop();
                PrettyPrintCodeLine(ExtraCodeLine);
                if (CaseLevel < 0)
                { 
                   ShowColoredLine("============ unmatched case endcase statements ==================",ErrorColor);
                   return;
                }
            }
            else ShowColoredLine("============ invalid case statement type =======================",ErrorColor);
        
        }


        /// <summary>
        /// Empty strings rather than nulls, so PrettyPrintCodeLine can measure and append every
        /// field.
        /// </summary>
        private void ClearMainCodeLine()
        {
            MainCodeLine.label = "";
            MainCodeLine.cond = "";
            MainCodeLine.opcode = "";
            MainCodeLine.left = "";
            MainCodeLine.right = "";
            MainCodeLine.effects = "";

        }

        private void ClearExtraCodeLine()
        {
            ExtraCodeLine.label = "";
            ExtraCodeLine.cond = "";
            ExtraCodeLine.opcode = "";
            ExtraCodeLine.left = "";
            ExtraCodeLine.right = "";
            ExtraCodeLine.effects = "";

        }


        /// <summary>
        /// Lays out a code line in columns whose right edges are running sums of CodeFieldWidth
        /// after CodeIndent. Each field is padded to its edge, or followed by one space if it
        /// already reaches it, and later fields return to their own edges when there is room. With
        /// widths 8, 6, 10, 24 and no indent, mov starts at column 14 and its operands at 24; a
        /// 10-character label gets one space and the empty condition is padded back to column 14.
        /// Trailing spaces are trimmed.
        /// </summary>
        private void PrettyPrintCodeLine(CodeLineType cLine)
        {

            string formattedLine = "";
            formattedLine = formattedLine.PadLeft(CodeIndent);
            int minLength = CodeIndent;

            string operands = cLine.left;
            if (cLine.right != "")
            {
                // The right operand is joined after a comma and space only when present, so
                // one-operand lines end without a comma.
                operands = $"{operands}, {cLine.right}";
            }

            formattedLine += cLine.label;
            minLength += CodeFieldWidth[0];
            if (formattedLine.Length >= minLength)
                formattedLine += ' ';
            else
                formattedLine = formattedLine.PadRight(minLength);

            formattedLine += cLine.cond;
            minLength += CodeFieldWidth[1];
            if (formattedLine.Length >= minLength)
                formattedLine += ' ';
            else
                formattedLine = formattedLine.PadRight(minLength);



            formattedLine += cLine.opcode;
            minLength += CodeFieldWidth[2];
            if (formattedLine.Length >= minLength)
                formattedLine += ' ';
            else
                formattedLine = formattedLine.PadRight(minLength);

            formattedLine += operands;
            minLength += CodeFieldWidth[3];
            if (formattedLine.Length >= minLength)
                formattedLine += ' ';
            else
                formattedLine = formattedLine.PadRight(minLength);

            formattedLine += cLine.effects;
            ShowColoredLine(formattedLine.TrimEnd(new char[] { ' ' }), CodeColor);
            return;


        }



        /// <summary>
        /// Saves position, size and tab stops on every close. If the source was edited and the user
        /// answers yes, the close is cancelled and the Source tab selected; no file is written
        /// here, and since SourceCodeWasChanged stays set the question is asked again on the next
        /// close.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            Properties.Settings.Default.mainFormLocation = this.Location;
            Properties.Settings.Default.mainFormSize = this.Size;
            Properties.Settings.Default.StickyTabsString = TabStopString;

            Properties.Settings.Default.Save();
            if (SourceCodeWasChanged)
            {
                if (MessageBox.Show("Source code was changed.  Do you want to save it?","Source code modified",MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    e.Cancel = true;
                    tabControl1.SelectTab(0); // or SelectTabPage
                    this.ProcessSourceOutputChange();
                }

            }
        }

        private void MainForm_Activated(object sender, EventArgs e)
        {
        }

       


        private void readSourceFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OpenSourceFile ();
        }

        /// <summary>
        /// Loads the chosen file and gives the save dialog the same name. SourceCodeWasChanged is
        /// cleared after loading because appending the text raises TextChanged, which sets it.
        /// Errors from the dialog or the read are shown in the status strip.
        /// </summary>
        private void OpenSourceFile()
        {
            try
            {
                openFileDialog.Filter = "Spin AAC files|*-aac.spin|All files|*.*";
                openFileDialog.FilterIndex = 1;


                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    saveFileDialog.FileName = openFileDialog.FileName;
                    CurrentSourceFilename = openFileDialog.FileName;
                    LoadSelectedSourceFile();   
                    refreshToolStripMenuItem.Enabled = true;
                    refreshToolStripMenuItem1.Enabled = true;
                    
                    writeToolStripMenuItem.Enabled = true;
                    writeToolStripMenuItem1.Enabled = true;
                    SourceCodeWasChanged = false;
                }

            }
            catch (Exception e)
            {
                statusStrip.Items.Clear();
                statusStrip.Items.Add("File open error: " + e.Message);
            }
        }

        /// <summary>
        /// Reloads CurrentSourceFilename, discarding edits in the box, and clears the changed flag
        /// for the same reason as OpenSourceFile.
        /// </summary>
        private void RefreshCurrentSourceFile()
        { 
           try
            {
               LoadSelectedSourceFile();
               SourceCodeWasChanged = false ;
           }
            catch (Exception e)
            {
                statusStrip.Items.Clear();
                statusStrip.Items.Add("File refresh error: " + e.Message);
            }
        }

        /// <summary>
        /// Replaces the box's text line by line, adding NewLine after each; a read failure throws
        /// to the caller, which reports it.
        /// </summary>
        private void LoadSelectedSourceFile()
        {
            statusStrip.Items.Clear();
            statusStrip.Items.Add("Reading: " + CurrentSourceFilename);
            rtxSource.Clear();
            using (StreamReader sr = new StreamReader(CurrentSourceFilename))
            {
               
                while (!sr.EndOfStream)
                    rtxSource.AppendText(sr.ReadLine() + NewLine); 
            }
            statusStrip.Items.Clear();
            statusStrip.Items.Add("File read: " + openFileDialog.FileName);
        }
        private void writeSourceFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.WriteSourceFile();

        }

        /// <summary>
        /// Saves the Source box under a name ending in -aac.spin. Before the dialog a name ending
        /// .spin is turned into -aac.spin and any other name is blanked; after it the suffix is
        /// forced again, so prog.spin and prog both become prog-aac.spin. WriteLine gives each line
        /// the platform line ending.
        /// </summary>
        private void WriteSourceFile()
        {
            try
            {
                saveFileDialog.Filter = "Spin AAC files|*-aac.spin|All files|*.*";
                saveFileDialog.FilterIndex = 1;


                // logic to keep user from adding own suffix of .spin
                if (!saveFileDialog.FileName.EndsWith("-aac.spin"))
                {
                    if (saveFileDialog.FileName.EndsWith (".spin"))
                        {
                            saveFileDialog.FileName = saveFileDialog.FileName.Remove(saveFileDialog.FileName.Length - ".spin".Length);
                            saveFileDialog.FileName = saveFileDialog.FileName + "-aac.spin";
                        }
                        else 
                        { 
                            saveFileDialog.FileName = "";
                    }
                }
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // logic to keep user from adding own suffix of .spin
                    if (!saveFileDialog.FileName.EndsWith("-aac.spin"))
                    {
                        if (saveFileDialog.FileName.EndsWith (".spin"))
                        {
                            saveFileDialog.FileName = saveFileDialog.FileName.Remove(saveFileDialog.FileName.Length - ".spin".Length);
                            saveFileDialog.FileName = saveFileDialog.FileName + "-aac.spin";
                        }
                        else 
                        { 
                            saveFileDialog.FileName += "-aac.spin";
                        }

                    }
                    System.IO.StreamWriter stream = new System.IO.StreamWriter(saveFileDialog.FileName);
                    for (int ndx = 0; ndx < this.rtxSource.Lines.Length; ndx++)
                    {
                        stream.WriteLine(this.rtxSource.Lines[ndx]);
                    }
                    stream.Close();
                    SourceCodeWasChanged = false;
                }

            }
            catch (Exception e)
            {
                statusStrip.Items.Clear();
                statusStrip.Items.Add("File save error: " + e.Message);
            }

        }

        // comment start for copying code to clipboard
        private void copyAsCommentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Copies the selection and puts it back on the clipboard with an apostrophe and space
            // before every line, making each a comment; a newline at the very end gets no prefix
            // after it, so a, newline, b, newline becomes ' a and ' b on two lines.
            rtxSource.Copy();
           

            string copiedText = Clipboard.GetText();
            copiedText = "' " + copiedText;
            for (int ndx = 0; ndx < copiedText.Length; ndx ++)
            {
                if (copiedText[ndx] == '\n')
                {
                    if (ndx + 1 < copiedText.Length)
                    {
                        // The loop then steps onto the inserted apostrophe, which is not a
                        // newline, so each line is prefixed once.
                        copiedText = copiedText.Insert(ndx + 1, "' ");
                    }
                }
            }


            Clipboard.SetText(copiedText);

       
        

        }

        private void writeOutputFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.WriteOutputFile();
        }

        /// <summary>
        /// Saves the Output box as a plain .spin file, defaulting to the source name with its
        /// suffix replaced, so prog-aac.spin becomes prog.spin; spaces left before the removed
        /// suffix are trimmed.
        /// </summary>
        private void WriteOutputFile()
        {
            try
            {

                saveFileDialog.Filter = "Spin files|*.spin|All files|*.*";
                saveFileDialog.FilterIndex = 1;


                // logic to keep user from adding own suffix of .spin
                if (saveFileDialog.FileName.EndsWith ("-aac.spin"))
                {
                    saveFileDialog.FileName = saveFileDialog.FileName.Remove (saveFileDialog.FileName.Length - "-aac.spin".Length);
                    saveFileDialog.FileName = saveFileDialog.FileName.TrimEnd(new char[] { ' ' });
                    saveFileDialog.FileName = saveFileDialog.FileName + ".spin";
                }
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                   
                    System.IO.StreamWriter stream = new System.IO.StreamWriter(saveFileDialog.FileName);
                    for (int ndx = 0; ndx < this.rtxOutput.Lines.Length; ndx++)
                    {
                        stream.WriteLine(this.rtxOutput.Lines[ndx]);
                    }
                    stream.Close();
                }

            }
            catch (Exception e)
            {
                statusStrip.Items.Clear();
                statusStrip.Items.Add("File save error: " + e.Message);
            }

        }

        /// <summary>
        /// The source is translated again every time the Output tab becomes visible or hidden. The
        /// output therefore always reflects the current source text.
        /// </summary>
        private void rtxOutput_VisibleChanged(object sender, EventArgs e)
        {
            // Tab stops are reparsed on each change as well, so a bad stored string shows its
            // message here.
            SetTabStopsFromString(this.TabStopString, TabStops);
            this.ProcessSourceFile();
        }



        /// <summary>
        /// Any edit, including text appended while loading, marks the source changed and enables
        /// both Write items.
        /// </summary>
        private void rtxSource_TextChanged(object sender, EventArgs e)
        {
            this.SourceCodeWasChanged = true;
            writeToolStripMenuItem.Enabled = true;
            writeToolStripMenuItem1.Enabled = true;
        }

        private void ShowHelpManual()
        {
            // The help file is looked for beside the executable.
            this.helpProvider1.HelpNamespace = Application.StartupPath + "\\aac_statements.chm";
            Help.ShowHelp(this, helpProvider1.HelpNamespace);
        }

        private void helpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.ShowHelpManual ();

        }

        private void loadCodeTemplateToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void clearScreenToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            rtxSource.Clear();
        }

        private void displayHelpManualToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.ShowHelpManual();
        }

        private void ProcessRedoKeyCombo(RichTextBox rtBox)
        { 
           rtBox.Redo ();
        }

        /// <summary>
        /// Processes tabs on source text box
        /// </summary>
        /// <param name="rtBox">A reference to the richtextbox that currenty has focus</param>
        private void ProcessTabKey(RichTextBox rtBox)
        {
            
            // Inserts spaces up to the first tab stop beyond the caret's column and moves the
            // caret there. With stops 8 and 16 and the caret at column 3, five spaces are inserted
            // and the caret ends at column 8. Past the last stop nothing happens.
            int startingLoc = rtBox.SelectionStart;
            int relativeCol = startingLoc - rtBox.GetFirstCharIndexOfCurrentLine();

            for (int ndx = 0; ndx < TabStops.Count; ndx++)
                if (TabStops[ndx] > relativeCol)
                {
                    rtBox.SelectedText = " ".PadLeft(TabStops[ndx]-relativeCol);
                    rtBox.SelectionStart = startingLoc + TabStops[ndx] - relativeCol;
                    break;
                }
        }

        /// <summary>
        /// Deletes from the start of the current line through the next carriage return found. Find
        /// returns -1 when there is none, which makes the length zero or negative, so nothing is
        /// deleted.
        /// </summary>
        private void ProcessDeleteLineKeyCombo(RichTextBox rtBox)
        {
            int startOfLineLoc = rtBox.GetFirstCharIndexOfCurrentLine();
            int endOfLineLoc = rtBox.Find("\r", startOfLineLoc, RichTextBoxFinds.None );
            rtBox.SelectionStart = startOfLineLoc;
            int length = endOfLineLoc - startOfLineLoc + 1;
            if (length > 0)
            {
                rtBox.SelectionLength = length;
                rtBox.SelectedText = "";
            }


            
        }
        /// <summary>
        /// Deletes from the caret up to, not including, the next carriage return; when none is
        /// found, or the caret sits on it, the length is not positive and nothing happens.
        /// </summary>
        private void ProcessDeleteToEOLKeyCombo(RichTextBox rtBox)
        {
            int curLocn = rtBox.SelectionStart;
            int endOfLineLoc = rtBox.Find("\r", curLocn, RichTextBoxFinds.None);
            int length = endOfLineLoc - curLocn;

            if (length > 0)
            {
                rtBox.SelectionStart = curLocn;
                rtBox.SelectionLength = length;
                rtBox.SelectedText = "";
            }
        }


        /// <summary>
        /// Overwrite mode is imitated by keeping one character selected, so the next keystroke
        /// replaces it. A left arrow moves back one more character to make up for that selection.
        /// </summary>
        private void rtxSource_KeyUp(object sender, KeyEventArgs e)
        {
            
            if (e.KeyValue == (int)Keys.Tab)
                this.ProcessTabKey ( (sender as RichTextBox));

            // The one-character selection is restored after every key, since a keystroke replaces
            // the selection and leaves none.
            if (InOverwriteMode)
            { 
               if (e.KeyValue == (int)Keys.Left)
                { 
                    (sender as RichTextBox).SelectionStart = (sender as RichTextBox).SelectionStart - 1;
                }
               (sender as RichTextBox).SelectionLength = 1;
            }

             


        }

        /// <summary>
        /// Tab is suppressed on key down and handled on key up by ProcessTabKey.
        /// </summary>
        private void rtxSource_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+O or Insert toggles overwrite mode and selects or deselects one character; the
            // key press is suppressed so it does nothing else.
            bool ctrlO = e.Control && ((e.KeyValue == 'O') || (e.KeyValue == 'o'));
            bool insertKey = (e.KeyValue == (int)Keys.Insert);

            
            if (ctrlO || insertKey)
            { 
                InOverwriteMode = ! InOverwriteMode;
                if (InOverwriteMode)
                {
                    (sender as RichTextBox).SelectionLength = 1;
                }
                else
                    (sender as RichTextBox).SelectionLength = 0;
                e.SuppressKeyPress = true;
                return;
            }

            // Ctrl+R redoes, Ctrl+L deletes the line and Ctrl+Shift+L deletes to the end of the
            // line; each key press is suppressed after its action.
            if (e.Control && (e.KeyValue == 'R' || e.KeyValue == 'r'))
            { 
                this.ProcessRedoKeyCombo (sender as RichTextBox);
                e.SuppressKeyPress = true;
            }

            else if (e.Control && !e.Shift && (e.KeyValue == 'L' || e.KeyValue == 'l'))
            {
                this.ProcessDeleteLineKeyCombo(sender as RichTextBox);
                e.SuppressKeyPress = true;
            }
            else if (e.Control && e.Shift && (e.KeyValue == 'L' || e.KeyValue == 'l'))
            {
                this.ProcessDeleteToEOLKeyCombo(sender as RichTextBox);
                e.SuppressKeyPress = true;
            }   
            else if (e.KeyValue == (int)Keys.Tab)
            {
                e.SuppressKeyPress = true;
            }

         }

        /// <summary>
        /// Parses space- or tab-separated integers into tabValueList, which is cleared first. A
        /// value that fails to parse shows a message and returns false, leaving the values parsed
        /// before it. Each value must be below the next, and every value that has a successor must
        /// be at least 1, so 4 8 12 passes and 8 4 fails.
        /// </summary>
        public static bool SetTabStopsFromString(string tabStr, List<int> tabValueList)
        {
            
            char[] tokenSeparators = new char[] { ' ', '\t' };
            string[] values = tabStr.Split(tokenSeparators, StringSplitOptions.RemoveEmptyEntries);
            tabValueList.Clear();
            foreach (string word in values)
            {
                try
                {
                    tabValueList.Add(int.Parse(word.Trim()));
                }
                catch
                {
                    MessageBox.Show("Invalid integer: " + word, "Format Error");
                    return false;
                }
            }
            for (int ndx = 0; ndx < tabValueList.Count - 1; ndx++)
                if (tabValueList[ndx] < 1 || tabValueList[ndx] >= tabValueList[ndx + 1])
                {
                    MessageBox.Show("Values must be monotonic and greater than 0", "Value or sequence error");
                    return false;
                }
            return true;
        }
        private void setTabStopsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.SetTabStops();
        }

        

        /// <summary>
        /// On OK the new string is applied to TabStops and kept in TabStopString, which FormClosing
        /// saves to the settings.
        /// </summary>
        private void SetTabStops()
        {
            using (TabStopDialog dlg = new TabStopDialog())
            {
                dlg.SetSettingsString(TabStopString);

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    string newTabStopString = dlg.GetSettingsString();
                    SetTabStopsFromString(newTabStopString, TabStops);
                    TabStopString = newTabStopString;
                
                }
            }
        }

        /// <summary>
        /// Reparsing on entry applies the stored stops before the user starts typing.
        /// </summary>
        private void rtxSource_Enter(object sender, EventArgs e)
        {
            SetTabStopsFromString(this.TabStopString, TabStops);
        }

        private void manualToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.ShowHelpManual();
        }

        /// <summary>
        /// Clears whichever box is on the selected tab, as tracked by OutputScreenActive.
        /// </summary>
        private void clearScreenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (OutputScreenActive)
                rtxOutput.Clear();
            else
                rtxSource.Clear();
        }

        private void tabControl1_Click(object sender, EventArgs e)
        {
            this.ProcessSourceOutputChange();
        }

        /// <summary>
        /// Index 1 is the Output page because the Source page is added to the tab control first.
        /// Opening and refreshing are allowed only on the Source tab, refresh only once a file is
        /// known, and the overwrite selection is reapplied to the box now shown.
        /// </summary>
        private void ProcessSourceOutputChange()
        {
            if (tabControl1.SelectedIndex == 1)
            {
                OutputScreenActive = true;
                openToolStripMenuItem.Enabled = false;
                refreshToolStripMenuItem.Enabled = false;
                if (InOverwriteMode)
                {
                    rtxOutput.SelectionLength = 1;
                }
                else
                    rtxOutput.SelectionLength = 0;
                
            }
            else
            {
                OutputScreenActive = false;

                openToolStripMenuItem.Enabled = true;
                refreshToolStripMenuItem.Enabled = (CurrentSourceFilename != "");

                if (InOverwriteMode)
                {
                    rtxSource.SelectionLength = 1;
                }
                else
                    rtxSource.SelectionLength = 0;
            }
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OpenSourceFile ();
        }

        /// <summary>
        /// On the Output tab the output is saved as a plain .spin file, otherwise the source is
        /// saved as -aac.spin.
        /// </summary>
        private void writeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (OutputScreenActive)
                WriteOutputFile();
            else
                WriteSourceFile();
        }

        private void setTabsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.SetTabStops ();
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutDisplay.Show();
        }

        private void shortcutKeysToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShortCutDisplay.Show();
        }

        private void rtxSource_SelectionChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// A right-click shows the context menu at the form's origin offset by the click position
        /// within the box. The same handler is also attached to MouseClick.
        /// </summary>
        private void rtxSource_MouseUp(object sender, MouseEventArgs e)
        {
            
            if (e.Button == MouseButtons.Right)
            {
                Point mousePosition = this.Location;
                mousePosition.X += e.X;
                mousePosition.Y += e.Y;
                contextMenuForSourceTab.Show(mousePosition);
            }
        }

        /// <summary>
        /// Both boxes stay read-only unless editing is enabled; the tab and shortcut items follow
        /// the same switch.
        /// </summary>
        private void enableEditingToolStripMenuItem_CheckStateChanged(object sender, EventArgs e)
        {
            if (enableEditingToolStripMenuItem.Checked)
            {
                rtxOutput.ReadOnly = false;
                rtxSource.ReadOnly = false;
                shortcutKeysToolStripMenuItem.Enabled = true;
                setTabsToolStripMenuItem.Enabled = true;
            }
            else
            {
                rtxOutput.ReadOnly = true;
                rtxSource.ReadOnly = true;
                shortcutKeysToolStripMenuItem.Enabled = false;
                setTabsToolStripMenuItem.Enabled = false;
            }
        }

        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.RefreshCurrentSourceFile ();
        }

        private void refreshToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            this.RefreshCurrentSourceFile();
        }

        /// <summary>
        /// Writing output becomes available on the first mouse-up in the Output box after a file
        /// has been opened.
        /// </summary>
        private void rtxOutput_MouseUp(object sender, MouseEventArgs e)
        {
            if (CurrentSourceFilename != "")
            {
                writeOutputFileToolStripMenuItem.Enabled = true;
            }
            if (e.Button == MouseButtons.Right)
            {
                Point mousePosition = this.Location;
                mousePosition.X += e.X;
                mousePosition.Y += e.Y;
                contextMenuForOutputTab.Show(mousePosition);
            }
        }

        private void writeToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            this.WriteSourceFile();
        }
    }
}
