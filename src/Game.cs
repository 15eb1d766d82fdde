/*
 * Runs the engine's game loop. doit answers Go Text Protocol commands read from the static
 * myInput, while play and regression drive self-play games. Each move request searches a Tree
 * rooted at myBoard through doTreeRoot. It then picks the child with the highest vorkommen,
 * breaking ties by qr, and may turn that choice into a resignation or a pass. After each move,
 * refreshRootTree moves the root to the new position. A greedy komi, nudged by begreedy after
 * every generated move, decides whether those resign and pass rules apply, and getDynamicKomi
 * combines it with komi and handicap.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Globalization;

namespace CynoFen
{
    internal class Game
    {
        /// <summary>
        /// Polled by the command loop in doit. A command is handled once it appears here and is
        /// cleared at the end of each outer iteration, so it is never handled twice.
        /// </summary>
        public static string myInput = string.Empty;
        /// <summary>
        /// Reply to any command starting with kgs-chat. It starts as a bare "=", and chatstring
        /// rebuilds it after every generated move.
        /// </summary>
        public static string myChatString = "=";
        public static int mymaxPlayouts = 100000;
        public Board myBoard;
        public double myKomi;
        public int myhandicap;
        /// <summary>
        /// Signed value kept by begreedy. It rises when black is to move and the search looks
        /// clearly ahead, falls for white, and moves back toward zero otherwise. Its sign decides
        /// whether resigning or passing after an opponent pass is allowed.
        /// </summary>
        public int mygreedyKomi;
        /// <summary>
        /// Percentage threshold. getTopMove resigns when q and qr of the chosen child, each times
        /// 100, are both below it; genmove uses 100 minus it as a pass level.
        /// </summary>
        public double myResignProbability;
        /// <summary>
        /// Root vorkommen after the last getTopMove, printed after each self-play move.
        /// </summary>
        public int mycounter;
        public int mysecondstothink;
        /// <summary>
        /// Current search root. clear, the handicap commands and refreshRootTree replace it, either
        /// with a new Tree or with a reused child.
        /// </summary>
        public Tree theRoot;
        public string myName;
        public bool myisGTP;
        public bool myisGTPDebug;
        /// <summary>
        /// Number of self-play games for regression. Any positive value also makes getTopMove start
        /// a fresh tree and stops play from printing the board.
        /// </summary>
        public int myRegression;

        /// <summary>
        /// double.MinValue means not computed yet; getDynamicKomi stores its first result here and
        /// returns that value on later calls.
        /// </summary>
        public double myDynamicKomi = double.MinValue;
        /// <summary>
        /// The parser in doit's inner loop sets these flags; after that loop exits they are handled
        /// in the order clear, quit, play, genmove. dopass records that the last play command was a
        /// pass and lasts into the next genmove.
        /// </summary>
        private bool doquit;
        private bool doplay;
        private bool dogen;
        private bool doclear;
        private bool dopass;
        /// <summary>
        /// Positions that place_free_handicap places in list order. The list is static, so each
        /// Game constructor adds its eight entries to the same list.
        /// </summary>
        private static List<int> handicapList = new List<int>();

        public Game(double theKomi, int thesecondstothink)
        {
            // place_free_handicap takes entries from the front, so the order of these adds decides
            // which stones a small handicap gets.
            handicapList.Add(60);
            handicapList.Add(300);
            handicapList.Add(72);
            handicapList.Add(288);
			handicapList.Add(174);
            handicapList.Add(186);
            handicapList.Add(66);
            handicapList.Add(294);

            myKomi = theKomi;
            // With 15, a chosen move whose q and qr both scale below 15 leads to resignation.
            myResignProbability = 15;  //Zahl im Intervall [0;100]  
            mysecondstothink = thesecondstothink;
            // Rebuilt by clear_board, so each game gets a fresh timestamped name.
            myName = getName();
        }

        /// <summary>
        /// Builds a name from the base directory. Backslashes are removed, the text is cut at the
        /// second occurrence of "cynofen" in any case, and up to six characters from there are kept
        /// plus a timestamp. If there is no second occurrence, IndexOf gives -1, Substring throws,
        /// and the catch returns a timestamp alone.
        /// </summary>
        string getName()
        {
            try
            {
                // Example: a base directory of C:\cynofen\cynofen\bin becomes
                // "C:cynofencynofenbin"; the first match is at 2, so the text becomes
                // "ynofencynofenbin", and the second match at 6 yields "cynofe".
                string thename = AppDomain.CurrentDomain.BaseDirectory.Replace("\\", string.Empty);

                int pos1 = thename.ToLower().IndexOf("cynofen");

                // Skipping one character past the first match makes the next IndexOf find a later
                // occurrence instead of the same one.
                thename = thename.Substring(pos1 + 1);
                pos1 = thename.ToLower().IndexOf("cynofen");

                // Math.Min keeps Substring inside the string when fewer than six characters follow
                // the match. The suffix is year, then two-digit month, day, hour and minute.
                return thename.Substring(pos1, Math.Min(6, thename.Length - pos1)) + "_" + DateTime.Now.Year.ToString() + 
                    DateTime.Now.Month.ToString("00") + DateTime.Now.Day.ToString("00") + DateTime.Now.Hour.ToString("00") + 
                    DateTime.Now.Minute.ToString("00");
            }
            catch
            {
                // Fallback adds seconds, giving a fourteen-digit timestamp with no prefix.
                return DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString("00") + DateTime.Now.Day.ToString("00") + DateTime.Now.Hour.ToString("00") +
                    DateTime.Now.Minute.ToString("00") + DateTime.Now.Second.ToString("00");
            }
        }

        //Get a generalized top move
        public int getTopMove()
        {
            // A new root is built from myBoard on every call, so this search does not start from
            // the subtree that refreshRootTree kept.
            theRoot = new Tree(null, myBoard);

            if (theRoot == null || myRegression > 0)
            {
                theRoot = new Tree(null, myBoard);
            }


            // Runs the search. The children and counts read below come only from this call.
            theRoot.doTreeRoot();
            // -2 is the pass result, returned when the root has no children. -1 is reserved for
            // resignation.
            int move = -2;
            double maxcount = double.MinValue;
            double maxq = double.MinValue;

            // Most vorkommen wins; on equal vorkommen the higher qr is taken. Example: children
            // with 300/0.52 and 300/0.55 give the second.
            foreach (Tree m in theRoot.mychilds.Values)
            {
                if (m.vorkommen > maxcount || (m.vorkommen == maxcount && m.qr > maxq))
                {
                    maxcount = m.vorkommen;
                    maxq = m.qr;
                    move = m.pos;
                }
            }

            mycounter = theRoot.vorkommen;
            if (move >= 0)
            {
                // Resigns only if both q and qr of the chosen child are below the threshold and
                // the greedy komi does not favour the side to move: black needs mygreedyKomi <= 0,
                // white >= 0.
                if (((theRoot.mychilds[move].q * 100 < myResignProbability && theRoot.mychilds[move].qr * 100 < myResignProbability && myBoard.mytoMove == color.black && mygreedyKomi <= 0) ||
                    (theRoot.mychilds[move].q * 100 < myResignProbability && theRoot.mychilds[move].qr * 100 < myResignProbability && myBoard.mytoMove == color.white && mygreedyKomi >= 0)))
                {

                    // Recording the opponent as winner lets play and regression score the game.
                    myBoard.myWinner = myBoard.getopponent(myBoard.mytoMove);
                    return -1;
                }
                else
                {
                    return move;
                }
            }

            return move;
        }

        //Playg a lot of games and show the result
        public void regression()
        {
            // Plays myRegression self-play games and prints the running tally after each one.
            int counter = 0;
            int whitecount = 0;
            int blackcount = 0;
            while (counter < myRegression)
            {
                counter++;
                play();

                // Any winner other than black, including color.empty, counts for white here.
                if (myBoard.myWinner == color.black)
                {
                    blackcount++;
                }
                else
                {
                    whitecount++;
                }
                Console.WriteLine("White: " + whitecount.ToString() + " Black: " + blackcount.ToString());
                // A new Board tied to this Game replaces the finished one at the same size before
                // the next game.
                myBoard = new Board(myBoard.myboardsize, this);
                myBoard.initBoard();
            }
        }

        public void play()
        {
            // Local variable; it hides the doplay field and only controls this loop.
            bool doplay = true;
            bool doafter1pass = false;
            
            while (doplay)
            {
                int aiMove = getTopMove();
                // The side that passes still hands the move over. A second pass in a row ends the
                // game: the first sets doafter1pass, the next one finds it set.
                if (aiMove == -2)
                {
                    if (doafter1pass)
                    {
                        doplay = false;
                    }
                    doafter1pass = true;
                    myBoard.changemycolortoMove();
                    refreshRootTree(0, true);
                    continue;
                }
                // Resignation ends the game at once; getTopMove has already set myWinner.
                if (aiMove == -1)
                {
                    doplay = false;
                    continue;
                }
                // Any real move resets the pass streak, so only two consecutive passes end the
                // game.
                doafter1pass = false;
                this.myBoard.place(aiMove, this.myBoard.mytoMove);
                
                myBoard.changemycolortoMove();
                // Reuses the subtree under the move just played, if the new root has one.
                refreshRootTree(aiMove, false);
                
                //ausgabe
                if (myRegression == 0)
                {
                    // Refreshes the empty-field list before writeboard prints the position.
                    myBoard.fillEmptyFieldsList();

                    myBoard.writeboard();
                    Console.WriteLine("Count: " + this.mycounter.ToString());
                }
            }
            
        }
        /// <summary>
        /// With createnew true, or when the root holds no child for move, the result is a fresh
        /// Tree. Otherwise the matching child is prepared with initAsRootTree for the current board
        /// and becomes the root. Callers must place the move and switch colour first, because both
        /// paths read myBoard.
        /// </summary>
        private void refreshRootTree(int move, bool createnew)
        {
            theRoot = new Tree(null, myBoard); // neues erstellen
            if (!createnew && theRoot != null && theRoot.mychilds != null && theRoot.mychilds.ContainsKey(move))
            {
                theRoot.mychilds[move].initAsRootTree(myBoard);
                theRoot = theRoot.mychilds[move];
            }
            else
            {
                theRoot = new Tree(null, myBoard); // neues erstellen
            }
        }

        /// <summary>
        /// Go Text Protocol loop. The inner loop polls myInput and answers simple commands
        /// directly. The commands clear_board, quit, play and genmove only set a flag and break
        /// out. The outer loop then acts on the flag and clears the input before waiting again.
        /// </summary>
        public void doit()
        {
            clear();

            string input = string.Empty;
            
            while (true)
            {
                this.doquit = false;
                this.doplay = false;
                this.dogen = false;
                this.doclear = false;

                while (true)
                {
                    input = myInput;

                    // An empty or null input skips every command and drops to the sleep below, so
                    // the loop just keeps polling.
                    if (input != null && input != string.Empty)
                    {
                        if (input == "name")
                        {
                            Console.WriteLine("=cynofen");
                            Console.WriteLine();
                            break;
                        }

                        if (input.StartsWith("kgs-chat"))
                        {
                            Console.WriteLine(myChatString);
                            Console.WriteLine();
                            break;
                        }

                        if (input == "version")
                        {
                            Console.WriteLine("=0.644, Have a nice game :-) ");
                            Console.WriteLine();
                            break;
                        }

                        if (input == "protocol_version")
                        {
                            Console.WriteLine("=2");
                            Console.WriteLine();
                            break;
                        }

                        // Lists each field of every group whose dead count exceeds its alive
                        // count, from the board held in Tree.myRootBoard.
                        if (input == "final_status_list dead")
                        {
                            Console.WriteLine("=");
                            foreach (Group thegroup in Tree.myRootBoard.myGroup.Values)
                            {
                                if (thegroup.dead > thegroup.alive)
                                {
                                    foreach (int thefield in thegroup.myFields.Keys)
                                    {
                                        Console.WriteLine(Sgf.get_Sgf_Position(thefield, myBoard.myboardsize));
                                    }
                                }
                            }
                            Console.WriteLine();
                            break;
                        }

                        if (input == "final_status_list alive")
                        {
                            Console.WriteLine("=");
                            foreach (Group thegroup in Tree.myRootBoard.myGroup.Values)
                            {
                                // Ties between dead and alive count as alive, so every group shows
                                // up in exactly one of the two lists.
                                if (thegroup.dead <= thegroup.alive)
                                {
                                    foreach (int thefield in thegroup.myFields.Keys)
                                    {
                                        Console.WriteLine(Sgf.get_Sgf_Position(thefield, myBoard.myboardsize));
                                    }
                                }
                            }

                            Console.WriteLine();
                            break;
                        }

                        if (input.ToLower().StartsWith("set_free_handicap"))
                        {
                            this.myhandicap = 0;

                            // Substring(17) drops the command word and leaves the space-separated
                            // moves. Blank pieces from repeated spaces are skipped.
                            string[] _HandicapStones = input.Substring(17).Split(' ');

                            foreach (string h in _HandicapStones)
                            {
                                if (h.Trim().Length > 0)
                                {
                                    myBoard.place(Sgf.get_Move_Position(h, myBoard.myboardsize), color.black);
                                    this.myhandicap++;
                                }
                            }

                            // The handicap stones stay on the board but are removed from the move
                            // history, and the search restarts from the new position.
                            myBoard.mymovehistory.Clear();
                            theRoot = new Tree(null, this.myBoard);

                            Console.WriteLine("=");
                            // No break follows. Control falls through to the catch-all at the end,
                            // which writes another "=" and the blank line that ends the reply.
                            Console.WriteLine("#" + input.Substring(17));
                        }

                        if (input.ToLower().StartsWith("place_free_handicap"))
                        {
                            // Substring(19) is the text after "place_free_handicap". int.Parse
                            // tolerates the leading space.
                            this.myhandicap = int.Parse(input.Substring(19));

                            int counter = myhandicap;
                            // For odd counts above four, one stone from the list is swapped for
                            // position 180. Example: 5 places the first four list entries plus
                            // 180, 6 places six entries, and 3 places three entries with no 180.
                            if (this.myhandicap > 4 && this.myhandicap % 2 == 1)
                            {
                                counter--;
                            }

                            string thehandicapstr = string.Empty;
                            for (int i = 0; i < counter; i++)
                            {
                                thehandicapstr += Sgf.get_Sgf_Position(handicapList[i], myBoard.myboardsize) + " ";
                                myBoard.place(handicapList[i], color.black);
                            }
                            // counter differs from myhandicap only in the odd-above-four case
                            // above.
                            if (this.myhandicap % 2 == 1 && counter != this.myhandicap)
                            {
                                thehandicapstr += Sgf.get_Sgf_Position(180, myBoard.myboardsize) + " ";
                                myBoard.place(180, color.black);
                            }

                            myBoard.mymovehistory.Clear();
                            theRoot = new Tree(null, this.myBoard);

                            Console.WriteLine("=" + thehandicapstr);
                            Console.WriteLine();
                            break;
                        }

                        if (input == "quit")
                        {
                            Console.WriteLine("=");
                            Console.WriteLine();

                            this.doquit = true;

                            break;
                        }

                        if (input == "list_commands")
                        {
                            Console.WriteLine("=quit");
                            Console.WriteLine("name");
                            Console.WriteLine("komi");
                            Console.WriteLine("kgs-chat");
                            Console.WriteLine("time_settings");
                            Console.WriteLine("clear_board");
                            Console.WriteLine("boardsize");
                            Console.WriteLine("final_status_list");
                            Console.WriteLine("set_free_handicap");
                            Console.WriteLine("place_free_handicap");

                            Console.WriteLine();
                            break;
                        }

                        if (input.StartsWith("boardsize"))
                        {
                            // Substring(10) skips "boardsize ". The board itself is rebuilt later
                            // by clear_board.
                            myBoard.myboardsize = int.Parse(input.Substring(10));
                            // Cached neighbour data depends on board size, so it is dropped when
                            // the size changes.
                            Group.myNeighborCach.Clear();

                            Console.WriteLine("=");
                            Console.WriteLine();
                            break;
                        }

                        if (input.StartsWith("komi"))
                        {
                            try
                            {
                                // Parsing with en-US culture always reads "." as the decimal
                                // point. Any parse failure falls back to 7.5 and still answers
                                // success.
                                this.myKomi = double.Parse(input.Trim().Substring(4), NumberStyles.Any, CultureInfo.GetCultureInfo("en-US"));
                                Console.WriteLine("=");
                                Console.WriteLine();
                            }
                            catch (Exception)
                            {
                                this.myKomi = 7.5;
                                Console.WriteLine("=");
                                Console.WriteLine();
                            }
                            break;
                        }

                        if (input.StartsWith("clear_board"))
                        {
                            this.doclear = true;
                            break;
                        }

                        if (input.StartsWith("time_settings"))
                        {
                            // Laid out as time_settings, main time, byo-yomi time, byo-yomi
                            // stones, so index 3 is the stone count and index 2 the period length.
                            string[] timearray = input.Split(' ');
                            /* der zweite parameter von timearray ist die zeit in "secondstime", wobei einem in den 3
                               "secondstime" nach einem "byoyomi" nicht weniger als "byoyomitime" secunden vergehen,
                               so dass man sehr lange zum denken haben wuerde. 
                             */
                            int byoyomi = int.Parse(timearray[3]);
                            // Example: "time_settings 600 30 5" gives 30 / 5 = 6 seconds per move;
                            // integer division turns 30 / 4 into 7. A stone count of 0 leaves the
                            // value unchanged.
                            if (byoyomi > 0)
                            {
                                /* die denkzeit berechne ich abhaengig vom "byoyomi" wert, so dass es am
                                   schluss keine blitzzuege gibt, weil z.B. die zeit der letzten 3
                                   "secondstime" zu ende geht, und dann keine einzige secunde mehr zum
                                   denken uebrig ist.
                                 */
                                this.mysecondstothink = int.Parse(timearray[2]) / byoyomi;
                            }

                            Console.WriteLine("=");
                            Console.WriteLine();
                            break;
                        }

                        if (input.StartsWith("genmove"))
                        {
                            this.dogen = true;
                            break;
                        }

                        if (input.StartsWith("play"))
                        {
                            this.doplay = true;
                            this.dopass = false;
                            break;
                        }

                        // Catch-all: unknown commands get an empty success reply.
                        if (input != string.Empty)
                        {
                            Console.WriteLine("=");
                            Console.WriteLine();
                            input = string.Empty;
                            break;
                        }
                    }

                    // Sleeps 10 ms per empty poll once a root exists.
                    if (theRoot != null)
                    {
                        Thread.Sleep(10);
                    }
                }

                // clear resets the board lists and flags; initBoard then prepares the board at the
                // current size.
                if (this.doclear)
                {
                    clear();

                    Console.WriteLine("=");
                    Console.WriteLine();

                    myName = getName();
                    myBoard.initBoard();
                }

                if (this.doquit)
                {
                    // Resets state before leaving, ending doit.
                    clear();
                    return;
                }

                if (this.doplay)
                {
                    string thecolorstr = string.Empty;
                    string theletterstr = string.Empty;
                    string thenumberstr = string.Empty;
                    int thepos = 0;

                    try
                    {
                        // Example: "play B D4" lowercases to "b d4". The first character sets the
                        // colour, with anything other than "b" meaning white, and "d4" is what
                        // remains.
                        string theplaystr = input.ToLower().Replace("play", string.Empty).Trim();
                        thecolorstr = theplaystr.Substring(0, 1);
                        color thecolor = color.white;
                        if (thecolorstr == "b")
                            thecolor = color.black;

                        theplaystr = theplaystr.Substring(1).ToLower().Trim();

                        // A pass only hands over the move and sets dopass, which genmove then uses
                        // to decide whether to pass back.
                        if (theplaystr == "pass")
                        {
                            myBoard.changemycolortoMove();
                            this.dopass = true;
                        }
                        else
                        {
                            this.myBoard.place(Sgf.get_Move_Position(theplaystr, myBoard.myboardsize), thecolor);
                            myBoard.changemycolortoMove();
                            // The move is placed and the colour switched before the subtree is
                            // reused, because refreshRootTree reads myBoard.
                            refreshRootTree(Sgf.get_Move_Position(theplaystr, myBoard.myboardsize), false);
                        }
                        
                        Console.WriteLine("=" + thecolorstr + " " + theletterstr + thenumberstr);
                        Console.WriteLine();
                    }
                    catch (Exception err)
                    {
                        // A reply starting with "?" marks failure in the protocol; it lists
                        // whatever had been parsed before the exception.
                        Console.WriteLine(
                            "? arg: " + input +
                            " color: " + thecolorstr +
                            " letter: " + theletterstr +
                            " number: " + thenumberstr +
                            " position: " + thepos.ToString() +
                            " size of board: " + myBoard.myboardsize.ToString() +
                            " Error: " + err.Message);
                        Console.WriteLine();
                    }
                }

                if (this.dogen)
                {
                    string thecolorstr = string.Empty;
                    color thecolor = color.white;

                    string thegenstr;

                    try
                    {
                        // Example: "genmove w" becomes "w". A parse error is reported, but the
                        // default colour white is kept and generation still goes ahead.
                        thegenstr = input.ToLower().Replace("genmove", string.Empty).Trim();
                        thecolorstr = thegenstr.Substring(0, 1);
                        if (thecolorstr == "b")
                            thecolor = color.black;
                    }
                    catch (Exception errors)
                    {
                        Console.WriteLine("? arg: " + input + " color: " + thecolorstr + " Error: " + errors.Message);
                        Console.WriteLine();
                    }

                    // The search always runs for the colour requested, whatever the board thought
                    // was to move.
                    this.myBoard.mytoMove = thecolor;

                    int move = -2;
                    // After an opponent pass, getanyNeutralMove is asked first. The root is then
                    // rebuilt from scratch, and the search runs only if that call still returned
                    // -2.
                    if (this.dopass)
                    {
                        move = myBoard.getanyNeutralMove(move);
                        refreshRootTree(-1, true);
                    }
                   
                    if (move == -2) {

                        move = getTopMove();
                        // && binds tighter than ||. The move becomes a pass if there is no top
                        // child after at least one move. It also becomes a pass after an opponent
                        // pass when q and qr both exceed 100 minus the resign threshold (85 with
                        // the default 15), or both exceed 50 while the greedy komi favours the
                        // side to move.
                        if (theRoot.getTopChild() == null && myBoard.mymovehistory.Count > 0
                            || (dopass && theRoot.getTopChild().q*100 > 100 - myResignProbability && theRoot.getTopChild().qr * 100 > 100 - myResignProbability)
                          || (dopass && theRoot.getTopChild().q * 100 > 50 && theRoot.getTopChild().qr * 100 > 50 && mygreedyKomi > 0 && myBoard.mytoMove == color.black)
                          || (dopass && theRoot.getTopChild().q * 100 > 50 && theRoot.getTopChild().qr * 100 > 50 && mygreedyKomi < 0 && myBoard.mytoMove == color.white))
                        {                              
                          move = -2;
                        }
                    }
                        // Built before begreedy, so the status shows the greedy komi used for this
                        // decision.
                        myChatString = chatstring(this);
                    begreedy();
                    if (move != -2)
                    {
                        if (move == -1)
                        {
                            // Resigning also resets the game state through clear.
                            Console.WriteLine("=resign");
                            Console.WriteLine();
                            clear();
                        }
                        else
                        {
                            this.myBoard.place(move, thecolor);
                            Console.WriteLine("=" + Sgf.get_Sgf_Position(move, myBoard.myboardsize));
                            Console.WriteLine();
                            myBoard.changemycolortoMove();

                            refreshRootTree(move, false);
                        }
                    }
                    else
                    {
                        {
                            Console.WriteLine("=pass");
                            Console.WriteLine();
                        }
                    }
                }

                // Clearing both copies stops the inner loop from handling the same command again.
                input = string.Empty;
                myInput = string.Empty;
            }
        }



        /// <summary>
        /// Builds the kgs-chat status line from the current root. It shows the move number, the top
        /// child and up to three further top descendants, then that child's statistics. If there is
        /// no top child, only "=No match! " is returned.
        /// </summary>
        public static string chatstring(Game theGame)
        {
            Tree roottree = theGame.theRoot;
            string thepath = "=No match! ";
            
            Tree node = theGame.theRoot.getTopChild(1);
            if (node != null)
            {
                // The move number is the history length plus one, so 41 moves so far shows "=move
                // 042".
                thepath = "=move " + (theGame.myBoard.mymovehistory.Count + 1).ToString("000") + " ";
                thepath += Sgf.get_Sgf_Position_formated(node.pos, theGame.myBoard.myboardsize) + " ";
                int i = 0;
                // At most three extra steps, so the line shows at most four moves.
                while (node.getTopChild() != null && i < 3)
                {
                    node = node.getTopChild();
                    thepath += Sgf.get_Sgf_Position_formated(node.pos, theGame.myBoard.myboardsize) + " ";
                    i++;
                }

                node = roottree.getTopChild(1);
                // Bias shows the cached start-position value for this move when one exists,
                // formatted with an explicit sign, for example +0.12.
                string bias = "--.-- ";
                if (Tree.myStartposBiasCache.ContainsKey(0) && Tree.myStartposBiasCache[0].ContainsKey(node.pos))
                {
                    bias = Tree.myStartposBiasCache[0][node.pos].ToString("+0.00;-0.00") + " ";
                }

                // The "by" figure is myresultpoints divided by vorkommen of the top child. This
                // same ratio drives begreedy's thresholds.
                thepath = thepath + "(" + node.vorkommen.ToString("0000") + " of "
                    + roottree.vorkommen.ToString("00000") + " POuts) Bias: " + bias + "MC: " + (node.q * 100).ToString("00.0") + " RAVE: " + (node.qr * 100).ToString("00.0") + " beta: " + 
                    Tree.getbeta(node).ToString(".00") + " Dynk: " + theGame.getDynamicKomi().ToString("+00.0;-00.0") + " Grdk: " + theGame.mygreedyKomi.ToString("+00;-00") +
                    " K: " + theGame.myKomi.ToString("+00.0;-00.0") + " by " + (node.myresultpoints / node.vorkommen).ToString("+00.0;-00.0") + " p ";
            }
            return thepath;
        }

        /// <summary>
        /// Adjusts mygreedyKomi from the top child's q, qr and points ratio. The rules run in
        /// sequence, so later ones can undo earlier ones. Positive values favour black and negative
        /// favour white, and each rule moves the value in the direction of the colour to move.
        /// </summary>
        private void begreedy()
        {
            if (this.theRoot.getTopChild() == null)
            {
                return;
            }
            Tree topchild = this.theRoot.getTopChild();
            // Strong lead: the step is (rounded ratio - 9) / 2. Example: a ratio of 15 gives 3,
            // while a ratio of 10.4 rounds to 10 and gives 0. The next rule then still adds one
            // more.
            if (topchild.q * 100 > 75 && topchild.qr * 100 > 75 && topchild.myresultpoints / topchild.vorkommen > 10)
            {
                if (this.myBoard.mytoMove == color.white)
                {
                    this.mygreedyKomi -= (Convert.ToInt32(topchild.myresultpoints / topchild.vorkommen) - 9) / 2;
                    
                }
                else
                {
                    this.mygreedyKomi += (Convert.ToInt32(topchild.myresultpoints / topchild.vorkommen) - 9) / 2;
                }
            }
            if (topchild.q * 100 > 60 && topchild.qr * 100 > 60 && topchild.myresultpoints / topchild.vorkommen > 5)
            {
                if (this.myBoard.mytoMove == color.white)
                {
                    this.mygreedyKomi--;
                }
                else
                {
                    this.mygreedyKomi++;
                }
            }
            // A weak lead steps the value back by one toward zero, but only if it favours the side
            // to move.
            if (topchild.q * 100 < 57 || topchild.qr * 100 < 57 || topchild.myresultpoints / topchild.vorkommen < 2)
            {
                if (this.myBoard.mytoMove == color.white)
                {
                    if (this.mygreedyKomi < 0)
                    {
                        this.mygreedyKomi++;
                    }
                }
                else if (this.mygreedyKomi > 0)
                {
                    this.mygreedyKomi--;
                }
            }

            
            // A near-even position drops any value that favours the side to move back to zero at
            // once.
            if (topchild.q * 100 < 51 || topchild.qr * 100 < 51 || topchild.myresultpoints / topchild.vorkommen < 1)
            {
                if ((this.myBoard.mytoMove == color.black && this.mygreedyKomi > 0) || (this.myBoard.mytoMove == color.white && this.mygreedyKomi < 0))
                {
                    this.mygreedyKomi = 0;
                }
            }

            // Within the first 100 moves, a clearly losing position pushes the value toward the
            // opponent by one per call, limited to 10 either way.
            if (this.myBoard.mymovehistory.Count < 100 && topchild.q * 100 < 42 && topchild.qr * 100 < 42 && topchild.myresultpoints / topchild.vorkommen < -3)
            {
                if (this.myBoard.mytoMove == color.white && this.mygreedyKomi < 10)
                {
                    this.mygreedyKomi++;
                }
                if (this.myBoard.mytoMove == color.black && this.mygreedyKomi > -10)
                {
                    this.mygreedyKomi--;
                }
            }
            // Needs both values above 42, so it never fires together with the rule above. It
            // undoes an opponent-favouring value one step at a time.
            if (topchild.q * 100 > 42 && topchild.qr * 100 > 42 && topchild.myresultpoints / topchild.vorkommen > -10)
            {
                if (this.myBoard.mytoMove == color.white && this.mygreedyKomi > 0)
                {
                    this.mygreedyKomi--;
                }
                if (this.myBoard.mytoMove == color.black && this.mygreedyKomi < 0)
                {
                    this.mygreedyKomi++;
                }
            }
            // Once both values are above 45 and the ratio above -5, any opponent-favouring value
            // is dropped to zero.
            if (topchild.q * 100 > 45 && topchild.qr * 100 > 45 && topchild.myresultpoints / topchild.vorkommen > -5)
            {
                if (this.myBoard.mytoMove == color.white && this.mygreedyKomi > 0)
                {
                    this.mygreedyKomi = 0;
                }
                if (this.myBoard.mytoMove == color.black && this.mygreedyKomi < 0)
                {
                    this.mygreedyKomi = 0;
                }
            }
            // After 200 moves, a value favouring the other colour decays by one each call.
            if (myBoard.mymovehistory.Count > 200 && this.myBoard.mytoMove == color.white && this.mygreedyKomi > 0)
            {
                 this.mygreedyKomi--;
            }
            if (myBoard.mymovehistory.Count > 200 && this.myBoard.mytoMove == color.black && this.mygreedyKomi < 0)
            {
                this.mygreedyKomi++;
            }
        }

        /// <summary>
        /// Resets the board lists, winner and side to move, so black moves first. It also drops
        /// handicap, flags and greedy komi and starts a new search root.
        /// </summary>
        private void clear()
        {
            myBoard.myGroup.Clear();
            myBoard.myGroupPosition.Clear();
            myBoard.mymovehistory.Clear();
            myBoard.myWinner = color.empty;
            myBoard.mytoMove = color.black;

            this.myhandicap = 0;

            this.dopass = false;
            this.dogen = false;
            this.doquit = false;
            this.doplay = false;
            this.doclear = false;

            this.theRoot = new Tree(null, myBoard);
            this.mygreedyKomi = 0;
        }

        /// <summary>
        /// The result is cached in myDynamicKomi, so the formula below runs only on the first call.
        /// Early in the game the value is scaled by how many moves Tree.myMoveHistory holds.
        /// </summary>
        public double getDynamicKomi()
        {
            if (myDynamicKomi != double.MinValue)
            {
                return myDynamicKomi;
            }
            double thedynamicKomi = myKomi + myhandicap + this.mygreedyKomi;

            // Integer division: on 19x19 the limit is 361 / 3 = 120 moves.
            if (Tree.myMoveHistory.Count < myBoard.myboardsize * myBoard.myboardsize / 3)
            {
                // Example: 19x19, komi 7.5, no handicap or greedy komi, 30 moves: quote = sqrt(30)
                // / sqrt(120) = 0.5, so the result is 0.5 * 3.75 + 3.75 = 5.625. It grows toward
                // the full 7.5 as quote approaches 1.
                double thequote = Math.Sqrt(Tree.myMoveHistory.Count + myhandicap) / Math.Sqrt(myBoard.myboardsize * myBoard.myboardsize / 3);
                // Each handicap stone adds 9.5 at the start, falling to 1 as quote reaches 1.
                thedynamicKomi = thequote * (myKomi / 2) + myKomi / 2 + (myhandicap) * 8.5 * (1-thequote) + myhandicap + mygreedyKomi;
            }

            myDynamicKomi = thedynamicKomi;
            return thedynamicKomi;
        }

    }
}
