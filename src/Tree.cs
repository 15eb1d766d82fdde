/*
 * Runs a Monte Carlo tree search over moves on a board of stone groups and liberties until a time
 * or playout budget runs out, then ranks the root's children by visit count. doTreeRoot calls
 * enlargeTree over and over. Each call copies the static root board into playOutBoard and walks
 * down from the root through doTreenode. At each step treeSelection picks the move whose blended
 * score is highest: direct win rate, RAVE-style counts, an exploration term and, on boards larger
 * than 9, the pattern bias from GetBiasForTreeSelect19. When the walk reaches a new node,
 * playOutBoard.playout finishes the game. backpropagation_perm then follows the move sequence back
 * down through the nodes that exist, and each node credits its children from the moves in the
 * history. The root board, playout board, caches and top-move list are static and shared by every
 * node, so the root constructor and initAsRootTree reset the move caches and Group.myRadCache
 * before a search.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace CynoFen
{
	/// <summary>
	/// One node per position reached: pos is the move that leads here and myColor is the colour
	/// that played it. Children are built only when needed, while every legal reply keeps RAVE
	/// counts in the two per-move dictionaries.
	/// </summary>
	class Tree
	{
		/// <summary>
		/// Used squared in getbeta; doTreeRoot sets it to 0.006 at the start of every search.
		/// </summary>
		public static double b = 0.005; //Bias starten
		/// <summary>
		/// Scales the exploration term and is added to the prior of unexpanded moves; doTreeRoot
		/// sets it to 0.000002 on each search.
		/// </summary>
		public static double c = 0.00001; //Bias starten
		public Tree myparent;
		/// <summary>
		/// Keyed by board position; null until createChilds runs, and it holds only expanded
		/// children, while mychildRaveVorkommen holds every legal move.
		/// </summary>
		public Dictionary<int, Tree> mychilds;
		/// <summary>
		/// Index into playOutBoard.mymovehistory where the moves below this node begin; 0 at the
		/// root, and set in doTreenode to the history length after this node's own move is placed.
		/// </summary>
		public int myStartpos;
		/// <summary>
		/// The root gets the opponent of the side to move, and each child gets the opponent of its
		/// parent, so colours alternate by depth.
		/// </summary>
		public color myColor;
		public static int mypathlength;
		/// <summary>
		/// Playout counter kept on the root; doTreeRoot resets it and enlargeTree returns it
		/// increased by one.
		/// </summary>
		public int anz;
		public static Random Random = new Random();
		public static Board myRootBoard;
		/// <summary>
		/// Holds the same list object as the board passed in, not a copy, so it reflects that
		/// board's moves.
		/// </summary>
		public static List<int> myMoveHistory; //Datenfluss von Board zu Tree, damit in Tree ein Hash verwendet werden kann.
		/// <summary>
		/// The three last-move caches are null after a new root is set up; GetBiasForTreeSelect19
		/// fills them lazily around the root's last move and keeps them until the next reset.
		/// </summary>
		public static Dictionary<int, int> mylastMoveCache3 = new Dictionary<int, int>();
		public static Dictionary<int, int> mylastMoveCache2 = new Dictionary<int, int>();
		public static Dictionary<int, int> mylastMoveCache1 = new Dictionary<int, int>();
		/// <summary>
		/// Per-move counts for every legal reply from this node, whether expanded or not; a new
		/// child starts with these values.
		/// </summary>
		public Dictionary<int, int> mychildRaveVorkommen = new Dictionary<int, int>();
		public Dictionary<int, int> mychildRaveGewonnen = new Dictionary<int, int>();
		public static int writetop = 5;
		/// <summary>
		/// Rebuilt every 50 playouts by getTop20PercentSorted, and copied into
		/// Board.myPlayOutTopMoves before each playout.
		/// </summary>
		public static List<int> myTopMoves = new List<int>();
		/// <summary>
		/// Positions already met during the current backPropagation pass, so each position is
		/// credited at most once, at its first appearance.
		/// </summary>
		public static Dictionary<int, int> backpos = new Dictionary<int, int>();
		/// <summary>
		/// Replaced with a fresh copy of myRootBoard at the start of every enlargeTree; all nodes
		/// on the current path play onto it.
		/// </summary>
		public static Board playOutBoard;
		public int pos;
		/// <summary>
		/// Selection score set by calculateMCTSResult(double); it also breaks ties in visit-count
		/// orderings.
		/// </summary>
		public double wert;
		public int gewonnen;
		public volatile int vorkommen;
		public int gewonnen_RAVE;
		public int vorkommen_RAVE;
		/// <summary>
		/// q and qr are plain ratios, used only for ordering; with a zero denominator the double
		/// division gives NaN rather than throwing.
		/// </summary>
		public double q;
		public double qr;
		/// <summary>
		/// Adds playOutBoard.myResult when this node's colour won and subtracts it otherwise,
		/// feeding a tiny tie-break term into wert.
		/// </summary>
		public double myresultpoints;
		/// <summary>
		/// Natural log of the game history length plus one, set once per search; with 20 moves it
		/// is ln 21 ≈ 3.04, so the bias divisor in GetBiasForTreeSelect19 becomes 15 − 6.09 ≈ 8.9
		/// visits.
		/// </summary>
		public static double logMoveHist;
		/// <summary>
		/// Only key 0, the root, is used; doTreeRoot clears it, and it holds the scaled root bias
		/// for each move so that later calls can reuse it.
		/// </summary>
		public static Dictionary<int, Dictionary<int, double>> myStartposBiasCache = new Dictionary<int, Dictionary<int, double>>();
		/// <summary>
		/// Together with mytreecapture, this makes the last-move single-liberty lookup run once per
		/// change of myStartpos instead of once for every candidate move.
		/// </summary>
		public static int mylastStartpos = -2;
		public static int mytreecapture = -1;



		/// <summary>
		/// Passing a board makes this the root of a new search; child nodes are built with a null
		/// board and share the static root board already set.
		/// </summary>
		public Tree(Tree theParent, Board theBoard)
		{
			if (theBoard != null)
			{
				// The board is copied, but the move history is shared by reference, so moves later
				// added to theBoard appear in myMoveHistory.
				myRootBoard = theBoard.Copy();
				myRootBoard.fillEmptyFieldsList();
				myMoveHistory = theBoard.mymovehistory;
			}

			myparent = theParent;

			if (myparent == null)
			{
				// Clearing the caches makes GetBiasForTreeSelect19 rebuild them around the new
				// position's last move.
				mylastMoveCache1 = null;
				mylastMoveCache2 = null;
				mylastMoveCache3 = null;
				myColor = myRootBoard.getopponent(theBoard.mytoMove);
				Group.myRadCache.Clear();
			}
			else
			{

				// Each child takes the colour opposite to its parent.
				myColor = myRootBoard.getopponent(myparent.myColor);
			}
		}

		/// <summary>
		/// Turns an existing node into the root of the next search while keeping its subtree and
		/// statistics; static caches are reset just as the root constructor resets them.
		/// </summary>
		public void initAsRootTree(Board theBoard)
		{
			mylastMoveCache1 = null;
			mylastMoveCache2 = null;
			mylastMoveCache3 = null;
			Group.myRadCache.Clear();

			myparent = null;
			myRootBoard = theBoard.Copy();
			myMoveHistory = theBoard.mymovehistory; //ref type
			// Moves every stored start index down by one with a floor of zero, so a node that
			// started at 1 now starts at 0, the same as a fresh root.
			reduceStartpos();
		}
		/// <summary>
		/// Walks the subtree depth-first; a start already at 0 stays 0.
		/// </summary>
		public void reduceStartpos()
		{
			if (myStartpos > 0)
			{
				myStartpos--;
			}
			if (mychilds != null)
			{
				foreach (Tree C in mychilds.Values)
				{
					C.reduceStartpos();
				}
			}
		}
		/// <summary>
		/// One step of a descent: a non-root node first places its own move on playOutBoard and
		/// hands the turn over, so the board matches the path before any choice is made.
		/// </summary>
		public void doTreenode()
		{

			if (myparent != null)
			{
				playOutBoard.place(pos, myColor);
				playOutBoard.changemycolortoMove();
				// Records where this node's children's moves will begin in the playout history,
				// which backPropagation reads later.
				myStartpos = playOutBoard.mymovehistory.Count;

			}


			// A node with no visits yet goes straight to a playout; the root and visited nodes
			// descend further.
			if (vorkommen > 0 || myparent == null)
			{
				doTreePolicy();
			}
			else
			{

				doDefaultPolicy();
			}
		}
		/// <summary>
		/// Search driver: repeats enlargeTree while time remains and root visits stay below
		/// Game.mymaxPlayouts, stopping early when the leader cannot be caught; it then writes
		/// group alive ratios and output.
		/// </summary>
		public void doTreeRoot()
		{
			// With anzmax at 0 the minimum-count clause never extends the loop, so only time, the
			// playout cap and the early stop end it.
			int anzmax = 0; ;
			anz = 0;
			b = 0.006;
			c = 0.000002;
			logMoveHist = Math.Log(myMoveHistory.Count + 1); //GetBiasForTreeSelect19

			Stopwatch myStopwatch = new Stopwatch();
			myStopwatch.Start();
			myStartposBiasCache.Clear();
			myRootBoard.myGame.myDynamicKomi = Double.MinValue;

			bool stopf = false;
			while ((myStopwatch.ElapsedMilliseconds < 1000 * myRootBoard.myGame.mysecondstothink || anz < anzmax) //zeit dafür oder mind. anzmax
				&& vorkommen < Game.mymaxPlayouts && !stopf)
			{
				anz = enlargeTree(anz);
				Tree MaxCNode = getTopChild();
				Tree SMaxCNode = getTopChild(2);
				int SmaxVorkommen = 0;
				if (SMaxCNode != null)
				{
					SmaxVorkommen = SMaxCNode.vorkommen;
				}
				if (MaxCNode != null)
				{
					double mdiff = MaxCNode.vorkommen - SmaxVorkommen; //maxdiff
					// Estimates the playouts still possible from the rate so far: thinking 10 s,
					// 2000 playouts after 8000 ms gives 2000·2000/8000 = 500, so a top child at
					// 1400 visits ahead of 300 (lead 1100) stops the search. With 0 ms elapsed the
					// double division yields infinity and no stop happens.
					double playoutsleft = ((1000d * myRootBoard.myGame.mysecondstothink - myStopwatch.ElapsedMilliseconds) * anz / myStopwatch.ElapsedMilliseconds);
					if (mdiff > playoutsleft)
					{
						stopf = true;
					}
				}
			}
			// Copies alive/(alive+dead) from the searched root copy onto the game board's groups
			// that are still present there; with both counts zero the double division gives NaN.
			foreach (Group BoardGroup in myRootBoard.myGame.myBoard.myGroup.Values) //compute Board Stats
			{
				if (myRootBoard.myGroupPosition.ContainsKey(BoardGroup.myposition))
				{
					BoardGroup.alivestat = (double)myRootBoard.myGroup[BoardGroup.myposition].alive / (myRootBoard.myGroup[BoardGroup.myposition].alive + myRootBoard.myGroup[BoardGroup.myposition].dead);
				}
			}

			writeTreeRoot();
			Sgf.writeLog(this, myRootBoard.myGame);
		}
		/// <summary>
		/// One full iteration: fresh board, descent and playout, count, alive statistics, then
		/// credit along the path.
		/// </summary>
		public int enlargeTree(int anz)
		{
			playOutBoard = myRootBoard.Copy();
			// A new list is handed over, so changes made during the playout do not touch
			// myTopMoves.
			Board.myPlayOutTopMoves = new List<int>(myTopMoves);
			doTreenode();
			// Only the root's own count is raised here; backPropagation raises the counts of
			// children.
			vorkommen++;
			anz++;
			Group.aliveCount(myRootBoard, playOutBoard);
			backpropagation_perm();
			// Every 50th playout the top-move list is rebuilt from the root's statistics.
			if (anz % 50 == 0) //immer bei roottree
			{
				getTop20PercentSorted(this);
			}
			return anz;
		}
		/// <summary>
		/// Follows the move at each node's start index down into existing children before crediting
		/// this node, so the deepest node on the path updates first. It stops when the winner is
		/// color.gray or the history ends before the start index.
		/// </summary>
		void backpropagation_perm() //diesen Baum
		{
			if (mychilds != null && mychilds.Count > 0 && playOutBoard.myWinner != color.gray && this.myStartpos < playOutBoard.mymovehistory.Count)
			{
				if (mychilds.ContainsKey(playOutBoard.mymovehistory[myStartpos]))
				{
					mychilds[playOutBoard.mymovehistory[myStartpos]].backpropagation_perm();
				}
			}
			backPropagation();
		}
		/// <summary>
		/// On the first expansion, registers every legal move; selection then picks among all of
		/// them, expands the chosen one and descends into it.
		/// </summary>
		public void doTreePolicy()
		{

			if (mychilds == null || mychilds.Count == 0)
			{
				createChilds(playOutBoard.mytoMove);
			}

			int pos = treeSelection();
			// -1 means there was no legal move entry to pick, so the game is finished by a playout
			// from here.
			if (pos == -1)
			{

				playOutBoard.playout(this);//auf mychild raven und vorkommens prüfen
				return;
			}
			createChild(pos);

			mychilds[pos].doTreenode();
		}
		/// <summary>
		/// For an unvisited node: registers legal replies so backPropagation can gather RAVE counts
		/// for them, then plays out. Existing children are kept.
		/// </summary>
		public void doDefaultPolicy()
		{
			createChilds(playOutBoard.mytoMove); //hier so belassen da einfach undwenn Knoten schon erzeugt verweis auf diesen.
			playOutBoard.playout(this);//auf mychild raven und vorkommens prüfen
		}

		/// <summary>
		/// Scores every legal reply, expanded or not, and returns the highest; ties keep the first
		/// one seen, and no entries gives -1.
		/// </summary>
		public int treeSelection()
		{
			//position muÃŸ einen legalen Zug fÃ¼r das Board darstellen! Neuer Stein auf freiem Feld und mindestens eine Freiheit.

			int maxpos = -1;
			double max = double.MinValue;
			double dmax = max;
			foreach (int pos in mychildRaveVorkommen.Keys)
			{
				dmax = calculateMCTSResult(pos);
				// Skipped for a node without a parent whose pos is 0, which is how a freshly built
				// root looks.
				if (myparent != null || this.pos != 0) //keine Ausgabe fÃ¼r den Rootnode
				{
					if (myRootBoard.getdistance_int(pos, this.pos) < 10)
					{//Kleines Plus, wenn in Umgebung gespielt wird.
						// Adds a thousandth of the score, e.g. 0.6 becomes 0.6006, when the reply
						// lies within distance 10 of this node's move.
						dmax += dmax / 1000;
					}
				}
				if (dmax > max)
				{
					max = dmax;
					maxpos = pos;
				}
			}

			return maxpos;
		}

		/// <summary>
		/// Credits this node's replies from one playout. Moves at even offsets from myStartpos
		/// belong to the side choosing among this node's children and get RAVE credit at their
		/// first appearance. The move exactly at myStartpos is the child actually taken, so it is
		/// expanded and gets a real visit. Worked order: for history a,b,c,d,b, a and c are
		/// credited, and the later b is not, because its first appearance at an odd offset already
		/// marked it.
		/// </summary>
		public void backPropagation()
		{
			backpos.Clear();
			for (int i = this.myStartpos; i < playOutBoard.mymovehistory.Count; i++)
			{
				int pos = playOutBoard.mymovehistory[i];

				if ((i - myStartpos) % 2 == 0 && mychildRaveVorkommen.ContainsKey(pos)) //wenn hier ein Zug aus der Moveliste ist.
				{
					if (!backpos.ContainsKey(pos))
					{
						// An expanded child counts as a win when the winner is its colour; an
						// unexpanded move counts as a win when the winner is not this node's
						// colour, which gives the same result.
						if (mychilds.ContainsKey(pos)) //wenn der zug schon als Node da ist
						{
							mychilds[pos].vorkommen_RAVE++;
							mychildRaveVorkommen[pos]++;
							if (playOutBoard.myWinner == mychilds[pos].myColor)
							{
								mychilds[pos].gewonnen_RAVE++;
								mychildRaveGewonnen[pos]++;
							}
						}
						else
						{
							mychildRaveVorkommen[pos]++;
							if (playOutBoard.myWinner != myColor)
							{
								mychildRaveGewonnen[pos]++;
							}
						}
						if (i == myStartpos)
						{
							// mychilds cannot be null here, because the RAVE key check passed, and
							// that key exists only after createChilds ran.
							createChild(pos);
							Tree theNode = mychilds[pos];

							theNode.vorkommen++;
							if (playOutBoard.myWinner == theNode.myColor)
							{
								theNode.gewonnen++;
								theNode.myresultpoints = theNode.myresultpoints + playOutBoard.myResult;
							}
							else
							{
								theNode.myresultpoints = theNode.myresultpoints - playOutBoard.myResult;
							}
							// Only the root credits its own wins, and only here; the visits of
							// other nodes are credited by their parents.
							if (myStartpos == 0 && playOutBoard.myWinner == myColor)
							{
								gewonnen++;
							}
						}
					}
				}
				// Marks every position reached, including odd offsets, so a point first played by
				// the other side is never credited to this side.
				backpos[pos] = pos;
			}
		}
		/// <summary>
		/// Resets the two counts to zero for every legal move, overwriting earlier values; getmoves
		/// is told whether this node is the root.
		/// </summary>
		void createChilds(color tomove)
		{
			if (mychilds == null)
			{
				mychilds = new Dictionary<int, Tree>();
			}

			foreach (int pos in playOutBoard.getmoves(tomove, this.myStartpos == 0).Keys)
			{
				mychildRaveVorkommen[pos] = 0;
				mychildRaveGewonnen[pos] = 0;
			}
		}
		/// <summary>
		/// Does nothing if the child already exists. A new child starts from the RAVE counts
		/// already gathered for its move, so its estimate keeps what was learned before expansion.
		/// </summary>
		void createChild(int pos)
		{
			if (mychilds.ContainsKey(pos))
			{
				return;
			}

			Tree NeuerMCTS = new Tree(this, null);
			NeuerMCTS.pos = pos;
			NeuerMCTS.vorkommen_RAVE = mychildRaveVorkommen[pos];
			NeuerMCTS.gewonnen_RAVE = mychildRaveGewonnen[pos];
			mychilds.Add(pos, NeuerMCTS);
		}
		public Tree getTopChild()
		{
			return getTopChild(1); //max child
		}
		/// <summary>
		/// number is a 1-based rank by visits, then wert, then qr; returns null when there are
		/// fewer children than that, or no children at all.
		/// </summary>
		public Tree getTopChild(int number)
		{
			if (mychilds == null)
			{
				return null;
			}
			if (mychilds.Count < number)
			{
				return null;
			}
			foreach (Tree a in mychilds.Values.Where(entry => entry != null).OrderByDescending(entry => entry.vorkommen).ThenByDescending(entry => entry.wert).ThenByDescending(entry => entry.qr))
			{
				number--;
				if (number == 0)
				{
					return a;
				}
			}
			return null;
		}


		/// <summary>
		/// Scores one reply. An expanded child refreshes and returns its own wert. An unexpanded
		/// move uses a smoothed RAVE ratio, e.g. 3 wins in 5 gives (3.5 + c)/6 ≈ 0.583, and zero
		/// samples give about 0.5, plus the pattern bias on boards larger than 9.
		/// </summary>
		double calculateMCTSResult(int pos)
		{
			double bias = 0;
			if (myRootBoard.myboardsize > 9)
			{
				bias = GetBiasForTreeSelect19(pos);
			}
			if (mychilds.ContainsKey(pos))//wenn Knoten existiert. 
			{
				mychilds[pos].calculateMCTSResult(bias); //neu bias für untere Ebene
				return mychilds[pos].wert;
			}
			else
			{
				return (mychildRaveGewonnen[pos] + c + 0.5) / (mychildRaveVorkommen[pos] + 1) + bias;
			}
		}
		/// <summary>
		/// Blends the direct and RAVE win rates by beta, adds the exploration term, bias and result
		/// points. Example with b 0.006: 6 of 10 direct and 60 of 100 RAVE give beta ≈ 0.908, so
		/// 0.092·6.5/11 + 0.908·60.5/101 ≈ 0.054 + 0.544 ≈ 0.598. Needs a parent, so it is only
		/// called on children.
		/// </summary>
		void calculateMCTSResult(double bias)
		{

			double beta = getbeta(this);
			double uctbewert = c * Math.Sqrt(Math.Log(myparent.vorkommen + 1) / (this.vorkommen + 1));
			double myrave = 0;
			double mywinprob = 0;
			mywinprob = ((1.0 - beta) * (gewonnen + 0.5)) / (vorkommen + 1);
			myrave = (beta * (gewonnen_RAVE + 0.5)) / (vorkommen_RAVE + 1);
			wert = mywinprob + myrave + uctbewert + bias;
			// Result points are divided by 10^7, so they only separate scores that are otherwise
			// almost equal.
			wert = wert + (myresultpoints / 10000000);
			q = (double)gewonnen / vorkommen;
			qr = (double)gewonnen_RAVE / vorkommen_RAVE;
		}

		public void writeTreeRoot()
		{
			// Silent during regression runs and under GTP unless debug output is on.
			if (myRootBoard.myGame.myRegression > 0 || (myRootBoard.myGame.myisGTP && !myRootBoard.myGame.myisGTPDebug))
			{
				return;
			}
			Console.WriteLine("# " + Game.chatstring(myRootBoard.myGame));
			// Each entry ends with '/', so the split also yields a trailing empty string, which
			// prints as a blank line.
			foreach (string outs in getRootTreemoves().Split('/'))
			{
				Console.WriteLine(outs);
			}
		}

		public string getRootTreemoves()
		{
			string chat = string.Empty;
			// Same ordering as getTopChild, so the first line printed is the move the search ranks
			// first.
			foreach (Tree entry in mychilds.Values.Where(entry => entry != null).OrderByDescending(entry => entry.vorkommen).ThenByDescending(entry => entry.wert).ThenByDescending(entry => entry.qr))
			{
				double mybeta = Tree.getbeta(entry);
				chat = chat + "#" + entry.pos.ToString("000") + ": gew:" + entry.gewonnen.ToString("0000") + " vor:" + entry.vorkommen.ToString("0000") + " q:" + ((double)entry.gewonnen / entry.vorkommen).ToString("0.000") +
				" geR:" + entry.gewonnen_RAVE.ToString("00000") + " voR:" + entry.vorkommen_RAVE.ToString("00000") + " q:" + ((double)entry.gewonnen_RAVE / entry.vorkommen_RAVE).ToString("0.000") + " wer:" + entry.wert.ToString("0.000") + " beta:" + mybeta.ToString("0.000") + "/";
			}
			return chat;
		}
		/// <summary>
		/// Weight given to RAVE: with 100 RAVE and 10 direct samples at b 0.006 it is 100/(110 +
		/// 0.144) ≈ 0.908, and it falls as direct visits grow. With no RAVE samples it is 0; with
		/// both counts zero the double division gives NaN.
		/// </summary>
		public static double getbeta(Tree cNode)
		{
			return cNode.vorkommen_RAVE / (cNode.vorkommen_RAVE + cNode.vorkommen + 4.0 * Tree.b * Tree.b * cNode.vorkommen_RAVE * cNode.vorkommen);
		}
		void writemovePath(Tree theNode)
		{
		}
		/// <summary>
		/// Builds myTopMoves from two sources: a short list of the best RAVE win ratios, then the
		/// most-visited half of the expanded children, skipping any already present.
		/// </summary>
		void getTop20PercentSorted(Tree theNode)
		{
			myTopMoves.Clear();
			double kleinstergewinner = -100;
			Dictionary<int, double> kleineListe = new Dictionary<int, double>();
			foreach (int pos in mychildRaveGewonnen.Keys)  //Zuvor nicht gefiltert nur die 20 bis 200 bes, jetzt 10 besten (ohne negative Aussicht)
			{
				// A move with no RAVE samples gives a NaN ratio, which fails this comparison, so
				// it never enters the list.
				if ((double)mychildRaveGewonnen[pos] / mychildRaveVorkommen[pos] > kleinstergewinner)
				{
					kleineListe[pos] = (double)mychildRaveGewonnen[pos] / mychildRaveVorkommen[pos];
					// The cap is 10 entries or a tenth of the legal moves, whichever is smaller;
					// with 50 legal moves any list over 5 is trimmed.
					if (kleineListe.Count > 10 || kleineListe.Count > mychildRaveVorkommen.Count / 10)
					{
						double cmin = 100;
						int rgcmin = -1, gcmin = -1;
						foreach (int pos2 in kleineListe.Keys)
						{
							if (kleineListe[pos2] < cmin)
							{
								cmin = kleineListe[pos2];
								rgcmin = gcmin;
								gcmin = pos2;
							}
							else if (rgcmin > -1)
							{
								if (kleineListe[pos2] < kleineListe[rgcmin])
								{
									rgcmin = pos2;
								}
							}
						}
						// The lowest entry is dropped, and the entry held in rgcmin sets a new
						// threshold that later moves must exceed to enter.
						kleineListe.Remove(gcmin);
						if (rgcmin >= 0)
						{
							kleinstergewinner = kleineListe[rgcmin];
						}
					}
				}
			}

			myTopMoves.AddRange(kleineListe.Keys);

			// Takes at most half of the expanded children, ordered by visits, then qr, then q.
			int topanz = theNode.mychilds.Count / 2;
			foreach (Tree entry in theNode.mychilds.Values.Where(entry => entry != null).OrderByDescending(entry => entry.vorkommen).ThenByDescending(entry => entry.qr).ThenByDescending(entry => entry.q))
			{
				if (topanz == 0)
				{
					break;
				}
				if (!myTopMoves.Contains(entry.pos)) //Überschneidung möglich
				{
					myTopMoves.Add(entry.pos);
				}
				topanz--;
			}
		}
		/// <summary>
		/// Prints the root board as a grid, with B or W plus the alive percentage of each stone's
		/// group; empty points print blank.
		/// </summary>
		public void writealive()
		{
			for (int x = 0; x < myRootBoard.myboardsize; x++)
			{
				Console.Write("| " + x.ToString("00") + " ");
			}
			Console.Write("|");

			for (int y = 0; y < myRootBoard.myboardsize; y++)
			{
				Console.WriteLine(string.Empty);
				Console.Write("|");
				for (int x = 0; x < myRootBoard.myboardsize; x++)
				{
					int pos = x + y * myRootBoard.myboardsize;
					if (!myRootBoard.myGroupPosition.ContainsKey(pos))
					{
						Console.Write("    ");
					}
					else
					{
						if (myRootBoard.myGroup[myRootBoard.myGroupPosition[pos]].myColor == color.black)
						{
							Console.Write(" B" + getalivepercent(myRootBoard.myGroup[myRootBoard.myGroupPosition[pos]]).ToString("00"));
						}
						else
						{
							Console.Write(" W" + getalivepercent(myRootBoard.myGroup[myRootBoard.myGroupPosition[pos]]).ToString("00"));
						}
					}
					Console.Write(" ");
				}
				Console.Write("|");
				Console.WriteLine(string.Empty);
			}
		}

		/// <summary>
		/// Percentage of playouts in which the group ended alive, e.g. 30 alive and 10 dead gives
		/// 75.
		/// </summary>
		double getalivepercent(Group CGroup)
		{
			return (CGroup.alive * 100.0 / (CGroup.alive + CGroup.dead));
		}
		/// <summary>
		/// Prior bonus for a reply, divided by anpassung, which grows with this node's visits so
		/// the bias fades as real results build up. With logMoveHist 3.04, 0 visits give anpassung
		/// 1, and 89 visits give about 11, shrinking a +5 term to about 0.46. Pattern terms apply
		/// only at the root; deeper nodes get only the capture and edge terms.
		/// </summary>
		double GetBiasForTreeSelect19(int pos) //speicherung vom Bias vorhanden, zugpositionen und bias der Spielzüge von root.
		{
			if (myStartpos == 0)
			{
				if (myStartposBiasCache.ContainsKey(myStartpos))
				{
					if (myStartposBiasCache[myStartpos].ContainsKey(pos))
					{
						// Cached root values are stored already multiplied by anpassung and
						// mysecondstothink/19, so here they are divided only by the current
						// anpassung.
						return myStartposBiasCache[myStartpos][pos] / ((vorkommen / (15 - 2 * logMoveHist) + 1));
					}
				}
				else
				{
					myStartposBiasCache[myStartpos] = new Dictionary<int, double>();
				}
			}

			double vv = vorkommen;
			double anpassung; //Anpassung des Bias an durchgeführte sims, weniger sims erhöht den anteil des Biases und größere sims verringern den Anteil des Biases.
			anpassung = (vv / (15 - 2 * logMoveHist) + 1);
			double newvalue = 0;
			bool capflag = false;

			//bonus parameters
			double bias = 0;
			int lastpos = -1;

			// lastpos is the last move of this descent if any, else the last game move, and stays
			// -1 when neither exists.
			if (myMoveHistory.Count > 0 || playOutBoard.mymovehistory.Count > 0)
			{

				if (playOutBoard.mymovehistory.Count > 0)
				{
					lastpos = playOutBoard.mymovehistory[playOutBoard.mymovehistory.Count - 1];
				}
				else
				{
					lastpos = myMoveHistory[myMoveHistory.Count - 1];
				}

				// The caches are filled only at the root and then kept, so they always describe
				// the root's last move.
				if (playOutBoard.mymovehistory.Count == 0)  //cache from last sim; pos radius1 is done already in get bias from sim
				{
					if (mylastMoveCache3 == null)
					{
						mylastMoveCache3 = Group.getNeighbors_Fields_rad(lastpos, playOutBoard, 3);
					}
					if (mylastMoveCache2 == null)
					{
						mylastMoveCache2 = Group.getNeighbors_rad(lastpos, playOutBoard, 1);
					}
					// A root reply at distance over 18 from the last move gets 1/anpassung, added
					// after the empty-triangle check so that check cannot cancel it.
					if (myStartpos == 0 && playOutBoard.getdistance_int(pos, lastpos) > 18)
					{
						newvalue = 1 / anpassung;
					}
				}
			}
			// When the last move's group has exactly one liberty, that point is stored, and
			// playing it earns 10/anpassung/(myStartpos+2), i.e. 5 at a fresh root.
			if (mylastStartpos != myStartpos)
			{
				mytreecapture = -1;
				if (lastpos > -1)
				{
					if (playOutBoard.myGroup[playOutBoard.myGroupPosition[lastpos]].myLibs.Count == 1) //a change in liberties of last move is caughted by playout, change for Treemode1, so included here
					{
						mytreecapture = playOutBoard.myGroup[playOutBoard.myGroupPosition[lastpos]].myLibs.ElementAt(0).Key;
					}
				}
				mylastStartpos = myStartpos;
			}
			if (pos == mytreecapture)
			{
				bias += (10 / anpassung) / (myStartpos + 2);
			}
         
			// xi and yi give the distance to the nearest edge in lines: on 19×19, column 3 gives 9
			// − |3−9| = 3, and columns 0 and 18 both give 0.
			int xi = myRootBoard.myboardsize / 2 - Math.Abs(pos % myRootBoard.myboardsize - myRootBoard.myboardsize / 2);
			int yi = myRootBoard.myboardsize / 2 - Math.Abs(pos / myRootBoard.myboardsize - myRootBoard.myboardsize / 2);
			if (playOutBoard.mymovehistory.Count == 0)//hier nur aktiv, wenn noch nicht im Baum gespielt wurde.
			{
				Dictionary<int, int> neighbors1 = Group.getNeighbors_rad(pos, playOutBoard, 1);
				Dictionary<int, int> neighbors3 = null;
				Dictionary<int, int> neighbors2 = Group.getNeighbors_rad(pos, playOutBoard, 2);
				int n1cnt = neighbors1.Count;
				int n2cnt = neighbors2.Count;
				int neighborcnt3 = 99;
				int neighborcnt6 = 99;
				// Radius-3 counts are taken only while fewer than size²/5 moves have been played
				// (72 on 19×19), and radius-6 counts only in the first 20 moves. Otherwise the
				// count stays 99, so the empty tests below fail.
				if (myMoveHistory.Count < playOutBoard.myboardsize * playOutBoard.myboardsize / 5)
				{
					neighbors3 = Group.getNeighbors_rad(pos, playOutBoard, 3);
					neighborcnt3 = neighbors3.Count;
				}
				if (myMoveHistory.Count < 20)
				{
					neighborcnt6 = Group.getNeighbors_rad(pos, playOutBoard, 6).Count;
				}
				// Worked value: with nothing found within radius 6, the bonus is 0.1 + 0.2 + 0.5 +
				// 1 + 1 = 2.8.
				double radiusbonus = 0.1; //wird mit Nachbargruppen weiter verfeinert

				if (n1cnt == 0)
				{
					radiusbonus += 0.2;
				}
				if (n2cnt == 0)
				{
					radiusbonus += 0.5;
				}

				if (neighborcnt3 == 0) //Bei erstem stein auf Plane ist keine Grp in Radius 3
				{
					radiusbonus++;
				}
				if (neighborcnt6 == 0)
				{
					radiusbonus++;
				}
				if (lastpos > -1)
				{
					Group lastGroup = playOutBoard.myGroup[playOutBoard.myGroupPosition[lastpos]];
					// Reply next to the last move that is also a liberty of an opposing group with
					// more than two liberties, away from the first two lines. The net is +5, or 0
					// when the point has under three liberties and the two groups share a
					// neighbour, plus 1 if it is also a liberty of the last move's group.
					if (mylastMoveCache2.Count > 0 && mylastMoveCache3.ContainsKey(pos))
					{
						Group otherGrouparound = playOutBoard.myGroup[mylastMoveCache2.FirstOrDefault().Value]; //live and not occupied by own color
						foreach (int matchingposdic in mylastMoveCache2.Values)
						{
							if (playOutBoard.myGroup[matchingposdic].myColor != lastGroup.myColor)
							{
								otherGrouparound = playOutBoard.myGroup[matchingposdic];
							}
						}
						if (otherGrouparound.myColor != lastGroup.myColor && xi > 1 && yi > 1 && otherGrouparound.getLibertyCount(playOutBoard) > 2
							 && Group.getNeighbors_Fields_rad(lastpos, playOutBoard, 1).ContainsKey(pos) && otherGrouparound.myLibs.ContainsKey(pos))
						{
							bool adjgroups = false;
							foreach (int myother in lastGroup.myNeighbors.Keys)
							{
								if (otherGrouparound.myNeighbors.ContainsKey(myother))
								{
									adjgroups = true;
								}
							}
							if (Group.getLibertyCount(pos, playOutBoard) < 3)
							{
								if (adjgroups)
								{
									//Negative bias if nice point is facing second stone to save.
									bias = bias - 5 / anpassung;
								}
							}
							bias = bias + 5 / anpassung;
							if (lastGroup.myLibs.ContainsKey(pos))
							{
								bias = bias + 1 / anpassung;
							}
						}
					}
					if (xi < 2 || yi < 2)
					{
						if (myMoveHistory.Count < myRootBoard.myboardsize * myRootBoard.myboardsize / 5)
						{
							bias -= 0.9 / anpassung;
						}
					}
					// Looks at groups next to the last move whose colour differs from this node's
					// myColor (at the root, the side to move) and that have one liberty left; each
					// group is checked once.
					List<int> checkedGroups = new List<int>();
					foreach (int lastneighbor in mylastMoveCache2.Keys)
					{
						if (playOutBoard.myGroupPosition.ContainsKey(lastneighbor) && playOutBoard.myGroup[playOutBoard.myGroupPosition[lastneighbor]].myColor != myColor)
						{
							Group enemyGroup = playOutBoard.myGroup[playOutBoard.myGroupPosition[lastneighbor]];
							if (checkedGroups.Contains(enemyGroup.myposition))
							{
								continue;
							}
							checkedGroups.Add(enemyGroup.myposition);
							if (enemyGroup.getLibertyCount(playOutBoard) == 1)
							{
								foreach (int neighborpos in enemyGroup.myNeighbors.Keys)
								{
									// A neighbouring group also down to one liberty at this point
									// earns +5, unless it is a single stone and the point itself
									// has no liberty.
									if (playOutBoard.myGroupPosition.ContainsKey(neighborpos) && playOutBoard.myGroup[playOutBoard.myGroupPosition[neighborpos]].getLibertyCount(playOutBoard) == 1
										&& playOutBoard.myGroup[playOutBoard.myGroupPosition[neighborpos]].myLibs.ContainsKey(pos))
									{
										if (playOutBoard.myGroup[playOutBoard.myGroupPosition[neighborpos]].myFields.Count > 1 || Group.getLibertyCount(pos, playOutBoard) > 0)
										{
											bias += 5 / anpassung;
											capflag = true;
										}
									}
								}
								if (enemyGroup.myLibs.ContainsKey(pos))
								{
									int libs = Group.getLibertyCount(pos, playOutBoard);
									int libsfull = Group.getLibertyCount_full(pos, myRootBoard, 3);
									// Scored by getLibertyCount_full: above 2 gives +1; above 3
									// adds +3, plus +5 more with exactly 3 plain liberties (9 in
									// all); exactly 1 gives −3; a multi-stone group with at most 2
									// gives −10.
									if (libsfull > 2)
									{
										bias += 1 / anpassung;
										capflag = true;
									}
									if (libsfull > 3)
									{
										bias += 3 / anpassung;
										if (libs == 3)
										{
											bias += 5 / anpassung;
										}
										capflag = true;
									}
									if (libsfull == 1)
									{
										bias -= 3 / anpassung;
										capflag = true;
									}
									if (enemyGroup.myFields.Count > 1 && libsfull <= 2)
									{
										bias -= 10 / anpassung;
										capflag = true;
									}
								}
							}
						}
					}
					// Second-line reply touching exactly one own and one opposing group: +3 when
					// the opposing group is a single stone with three liberties on the second
					// line, and the own group, away from the edge, has more than two liberties.
					if ((xi == 1 && yi > 0) || (yi == 1 && xi > 0))
					{
						if (neighbors1.Count == 2)
						{
							Group ownGroup = null;
							Group otherGroup = null;
							foreach (int groupid in neighbors1.Values)
							{
								if (myRootBoard.myGroup[groupid].myColor == myRootBoard.mytoMove)
								{
									ownGroup = myRootBoard.myGroup[groupid];
								}
								else
								{
									otherGroup = myRootBoard.myGroup[groupid];
								}
							}
							if (ownGroup != null && otherGroup != null && ownGroup.myLibs.Count > 2 && otherGroup.myLibs.Count == 3 && otherGroup.myFields.Count == 1)
							{
								int otherxi = myRootBoard.myboardsize / 2 - Math.Abs(otherGroup.myposition % myRootBoard.myboardsize - myRootBoard.myboardsize / 2);
								int otheryi = myRootBoard.myboardsize / 2 - Math.Abs(otherGroup.myposition / myRootBoard.myboardsize - myRootBoard.myboardsize / 2);
								int ownxi = myRootBoard.myboardsize / 2 - Math.Abs(ownGroup.myposition % myRootBoard.myboardsize - myRootBoard.myboardsize / 2);
								int ownyi = myRootBoard.myboardsize / 2 - Math.Abs(ownGroup.myposition / myRootBoard.myboardsize - myRootBoard.myboardsize / 2);
								if ((otherxi == 1 && otheryi > 1) || (otheryi == 1 && otherxi > 1))
								{
									if (ownxi > 1 && ownyi > 1 && Group.getLibertyCount(pos, playOutBoard) == 3)
									{
										bias += 3 / anpassung;
										capflag = true;
									}
								}
							}
						}
					}
					// Third-line reply with at least four radius-1 entries: +3 when it joins two
					// distinct own groups next to opposing groups that touch a point whose getx or
					// gety is 1.
					if ((xi == 2 && yi > 0) || (yi == 2 && xi > 0))
					{
						if (neighbors1.Count >= 4)
						{
							List<int> seenGroups = new List<int>();
							int owncnt = 0;
							int othercnt = 0;
							bool nearedge = false;
							foreach (int groupid in neighbors1.Values)
							{
								if (seenGroups.Contains(groupid))
								{
									continue;
								}
								seenGroups.Add(groupid);
								if (myRootBoard.myGroup[groupid].myColor == myRootBoard.mytoMove)
								{
									owncnt++;
								}
								else
								{
									othercnt++;
									if (myRootBoard.myGroup[groupid].myLibs.Count > 2)
									{
										foreach (int field in myRootBoard.myGroup[groupid].myFields.Keys)
										{
											if (myRootBoard.getx(field) == 1 || myRootBoard.gety(field) == 1)
											{
												nearedge = true;
											}
										}
									}
								}
							}
							if (nearedge && owncnt >= othercnt && owncnt > 1)
							{
								bool twoowngroups = false;
								int firstgroup = -1;
								foreach (int neighborpos in Group.getNeighbors(pos, myRootBoard.myboardsize).Keys)
								{
									if (myRootBoard.myGroupPosition.ContainsKey(neighborpos) && myRootBoard.myGroup[myRootBoard.myGroupPosition[neighborpos]].myColor == myRootBoard.mytoMove)
									{
										if (firstgroup == -1)
										{
											firstgroup = myRootBoard.myGroupPosition[neighborpos];
										}
										else
										{
											if (firstgroup == myRootBoard.myGroupPosition[neighborpos])
											{
												continue;
											}
											twoowngroups = true;
											break;
										}
									}
								}
								if (twoowngroups)
								{
									bias += 3 / anpassung;
									capflag = true;
								}
							}
						}
					}
				}
				// The radius bonus is added once for a second or third column, once for a second
				// or third row, and once more when both hold; at xi = yi = 3 with the bonus at
				// 2.8, that gives 8.4.
				if (xi == 2 || xi == 3)
				{
					if (yi > 1)
					{
						bias += radiusbonus / anpassung;
					}
				}
				if (yi == 2 || yi == 3)
				{
					if (xi > 1)
					{
						bias += radiusbonus / anpassung;
					}
				}
				if (yi == 2 || yi == 3)
				{
					if (xi == 2 || xi == 3)
					{
						bias += radiusbonus / anpassung;
					}
				}
				// freecnt counts empty neighbours, plus liberties minus one of adjacent groups not
				// of myColor, plus one per adjacent myColor group in atari; under 3 costs 1, and
				// under 2 costs 8 more.
				int freecnt = 0;
				foreach (int neighborpos in Group.getNeighbors(pos, playOutBoard.myboardsize).Keys)
				{
					if (playOutBoard.myGroupPosition.ContainsKey(neighborpos))
					{
						if (playOutBoard.myGroup[playOutBoard.myGroupPosition[neighborpos]].myColor != myColor)
						{
							freecnt += playOutBoard.myGroup[playOutBoard.myGroupPosition[neighborpos]].getLibertyCount(playOutBoard) - 1;
						}
						else if (playOutBoard.myGroup[playOutBoard.myGroupPosition[neighborpos]].getLibertyCount(playOutBoard) == 1)
						{
							freecnt++;
						}
					}
					else
					{
						freecnt++;
					}
				}
				if (freecnt < 3)
				{
					bias -= 1 / anpassung;
				}
				if (freecnt < 2)
				{
					bias -= 8 / anpassung;
				}
				if (n2cnt == 1 && xi == 1 && yi == 1)
				{
					bias -= 8 / anpassung;
				}
				// Patterns around a lone group within radius 2. neighborcnt3 == 2 ensures
				// neighbors3 was computed and has two entries for the ElementAt(1) reads.
				if (n2cnt == 1 && neighborcnt3 < 3)
				{
					Group nearGroup = playOutBoard.myGroup[neighbors2.FirstOrDefault().Value];
					if (nearGroup.myFields.Count == 1 && myColor == nearGroup.myColor && neighborcnt3 == 1)
					{
						if ((playOutBoard.getx(nearGroup.myposition) == 3 && playOutBoard.getx(pos) == 2 && playOutBoard.gety(pos) > 1)
							|| (playOutBoard.gety(nearGroup.myposition) == 3 && playOutBoard.gety(pos) == 2 && playOutBoard.getx(pos) > 1))
						{
							if (playOutBoard.getdistance_int(nearGroup.myposition, pos) == 5 && neighborcnt3 == 1)
							{
								bias += 2.6 / anpassung;
							}
						}
					}
					if (nearGroup.myFields.Count == 1 && myColor != nearGroup.myColor && neighborcnt3 == 2 && n1cnt == 0 && playOutBoard.getx(pos) > 1 && playOutBoard.gety(pos) > 1)
					{
						if (playOutBoard.getx(nearGroup.myposition) == 2 || playOutBoard.getx(nearGroup.myposition) == 3)
						{
							if (playOutBoard.gety(nearGroup.myposition) == 2 || playOutBoard.gety(nearGroup.myposition) == 3)
							{
								if (playOutBoard.getx(pos) < 4 || playOutBoard.gety(pos) < 4)
								{
									bool closepair = playOutBoard.myGroup[neighbors3.ElementAt(1).Value].myColor == playOutBoard.myGroup[neighbors3.FirstOrDefault().Value].myColor
										&& playOutBoard.getdistance_int(neighbors3.ElementAt(1).Key, neighbors3.FirstOrDefault().Key) < 10;
									if (!closepair)
									{
										bias += 3.6 / anpassung;
									}
								}
							}
						}
					}
				}
				// A single nearby group gives −5, except at xi = yi = 2 beside a stone on one of
				// the four listed points, which on 19×19 are 60, 72, 300 and 288, i.e. (3,3),
				// (15,3), (15,15) and (3,15).
				if (n1cnt == 1 && n2cnt == 1)
				{
					if (xi == 2 && yi == 2 && playOutBoard.myGroup[neighbors1.FirstOrDefault().Value].myFields.Count == 1)
					{
						int stonepos = playOutBoard.myGroup[neighbors1.FirstOrDefault().Value].myFields.FirstOrDefault().Key;
						if (stonepos == 3 + 3 * playOutBoard.myboardsize
							|| stonepos == -4 + 4 * playOutBoard.myboardsize
							|| stonepos == playOutBoard.myboardsize * playOutBoard.myboardsize - 4 - 3 * playOutBoard.myboardsize
							|| stonepos == playOutBoard.myboardsize * playOutBoard.myboardsize - 1 + 4 - 4 * playOutBoard.myboardsize)
						{
							bias += 0.5 / anpassung;
							if (neighborcnt3 == 1)
							{
								bias += 0.4 / anpassung;
							}
						}
					}
					else
					{
						bias -= 5 / anpassung;
					}
				}
				// Two radius-1 entries of the same colour cost 5; two radius-2 entries of the same
				// colour cost 3 when the point has at most 3 full liberties.
				if (n1cnt == 2)
				{
					if (playOutBoard.myGroup[neighbors1.FirstOrDefault().Value].myColor == playOutBoard.myGroup[neighbors1.ElementAt(1).Value].myColor)
					{
						bias -= 5 / anpassung;
					}
				}
				if (n2cnt == 2)
				{
					if (playOutBoard.myGroup[neighbors2.FirstOrDefault().Value].myColor == playOutBoard.myGroup[neighbors2.ElementAt(1).Value].myColor && Group.getLibertyCount_full(pos, myRootBoard, 3) <= 3)
					{
						bias -= 3 / anpassung;
					}
				}
				if (((xi == 2 || xi == 3) && yi > 1) || ((yi == 2 || yi == 3) && xi > 1))
				{
					if (neighborcnt3 == 1 && n1cnt == 0)
					{
						if (playOutBoard.myGroup[neighbors3.FirstOrDefault().Value].myColor != myColor)
						{
							bias += 0.4 / anpassung;
						}
					}
					if (neighborcnt3 == 1 && n2cnt == 0)
					{
						if (playOutBoard.myGroup[neighbors3.FirstOrDefault().Value].myColor != myColor)
						{
							bias += 0.4 / anpassung;
						}
					}
					if (neighborcnt3 == 2 && n1cnt == 0)
					{
						if (playOutBoard.myGroup[neighbors3.FirstOrDefault().Value].myColor != playOutBoard.myGroup[neighbors3.ElementAt(1).Value].myColor)
						{
							bias += 0.4 / anpassung;
						}
					}
					if (neighborcnt3 == 2 && n2cnt == 0)
					{
						if (playOutBoard.myGroup[neighbors3.FirstOrDefault().Value].myColor != playOutBoard.myGroup[neighbors3.ElementAt(1).Value].myColor)
						{
							bias += 0.4 / anpassung;
						}
					}
					// A point where getx or gety is 3, between two same-coloured groups not of
					// myColor, gets +0.8 when they are more than 12 apart and 3 more beyond 20.
					if (neighborcnt3 == 2 && n1cnt == 0)
					{
						if (playOutBoard.getx(pos) == 3 || playOutBoard.gety(pos) == 3)
						{
							if (playOutBoard.myGroup[neighbors3.FirstOrDefault().Value].myColor == playOutBoard.myGroup[neighbors3.ElementAt(1).Value].myColor)
							{
								if (playOutBoard.myGroup[neighbors3.FirstOrDefault().Value].myColor != myColor)
								{
									int firstpos = playOutBoard.myGroup[neighbors3.FirstOrDefault().Value].myposition;
									int secondpos = playOutBoard.myGroup[neighbors3.ElementAt(1).Value].myposition;
									if ((playOutBoard.gety(pos) == 3 && playOutBoard.getx(pos) > 2) || (playOutBoard.getx(pos) == 3 && playOutBoard.gety(pos) > 2))
									{
										if (playOutBoard.getdistance_int(firstpos, secondpos) > 12)
										{
											bias += 0.8 / anpassung;
										}
										if (playOutBoard.getdistance_int(firstpos, secondpos) > 20)
										{
											bias += 3 / anpassung;
										}
									}
								}
							}
						}
					}
				}
				// +3.2 for a reply at least distance 4 from a lone opposing stone, inside the zone
				// where both edge distances are 2–5 and at least one is below 4.
				if (xi < 6 && yi < 6 && xi > 1 && yi > 1)
				{
					if (xi < 4 || yi < 4)
					{
						if (n2cnt == 1 && n1cnt == 0 && neighborcnt3 == 1)
						{
							Group singleGroup = playOutBoard.myGroup[neighbors2.FirstOrDefault().Value];
							int gx = playOutBoard.getx(singleGroup.myposition);
							int gy = playOutBoard.gety(singleGroup.myposition);
							if (singleGroup.myColor != myColor && singleGroup.myFields.Count == 1)
							{
								if (gx != 2 || gy != 2)
								{
									if (playOutBoard.getdistance_int(pos, singleGroup.myposition) >= 4)
									{
										if ((xi > yi && gx <= gy && gy != yi) || (yi > xi && gy <= gx && gx != xi))
										{
											bias += 3.2 / anpassung;
										}
									}
								}
							}
						}
					}
				}
				// A first-line point with exactly two liberties, touching at least three distinct
				// groups, earns +1.6.
				if (n1cnt >= 3)
				{
					if (xi == 1 || yi == 1)
					{
						if (Group.getLibertyCount(pos, playOutBoard) == 2 && Group.getLibertyCount_full(pos, playOutBoard, 3) > 3)
						{
							List<int> distinctGroups = new List<int>();
							foreach (int groupid in neighbors1.Values)
							{
								if (!distinctGroups.Contains(groupid))
								{
									distinctGroups.Add(groupid);
								}
							}
							if (distinctGroups.Count >= 3)
							{
								bias += 1.6 / anpassung;
							}
						}
					}
				}
				// Early in the game (under size²/5 moves), points more than three lines from every
				// edge lose 1; under size²/10 moves they lose 0.8 more at the root.
				if (xi > 3 && yi > 3 && myMoveHistory.Count < myRootBoard.myboardsize * myRootBoard.myboardsize / 5)
				{
					bias -= 1 / anpassung;
					if (myMoveHistory.Count < myRootBoard.myboardsize * myRootBoard.myboardsize / 10)
					{
						bias -= 0.8 / anpassung / (myStartpos + 1) / (myStartpos + 1) / (myStartpos + 1);
					}
				}
			}
                        
			if (xi == 0 || yi == 0) // am Rand
			{
				if (myMoveHistory.Count + playOutBoard.mymovehistory.Count < myRootBoard.myboardsize * myRootBoard.myboardsize / 5)
				{
					// The cube of (myStartpos+1) in the divisor means a penalty of 2 at the root
					// falls to 0.25 one ply down.
					bias += ((-2d) / anpassung) / (myStartpos + 1) / (myStartpos + 1) / (myStartpos + 1); //-2, was am Rande so unattraktiv macht, dass man eher ein Feld weiter im Inneren spielt.
				}
			}
			// At the root, a positive bias is dropped for an empty-triangle shape unless a capture
			// or connection term set capflag.
			if (myStartpos == 0 && playOutBoard.isEmptyTriangle(pos) && !capflag && bias > 0)
			{
				bias = 0;
			}
			bias = bias + newvalue; //Bonus putputten zum gesamtbias.
			if (myStartpos == 0)
			{
				// Stored so that the division by the current anpassung at the cache lookup returns
				// a value rescaled to later visit counts.
				myStartposBiasCache[myStartpos][pos] = bias * anpassung * myRootBoard.myGame.mysecondstothink / 19d;
			}
			return bias;
		}
		/// <summary>
		/// Prints the bias of each empty point on the root board; it relies on playOutBoard and
		/// myMoveHistory being set, as they are after a search. At the root each call also writes
		/// to the bias cache, so later calls for the same point read the cache.
		/// </summary>
		public void writebias()
		{
			for (int x = 0; x < myRootBoard.myboardsize; x++)
			{
				Console.Write("| " + x.ToString("00") + " ");
			}
			Console.Write("|");

			for (int y = 0; y < myRootBoard.myboardsize; y++)
			{
				Console.WriteLine(string.Empty);
				Console.Write("|");
				for (int x = 0; x < myRootBoard.myboardsize; x++)
				{
					int pos = x + y * myRootBoard.myboardsize;
					if (!myRootBoard.myGroupPosition.ContainsKey(pos))
					{
						if (GetBiasForTreeSelect19(pos) < 0)
						{
							Console.Write(GetBiasForTreeSelect19(pos).ToString("0.0"));
						}
						else
						{
							Console.Write("+" + GetBiasForTreeSelect19(pos).ToString("0.0"));
						}
					}
					else
					{
						if (myRootBoard.myGroup[myRootBoard.myGroupPosition[pos]].myColor == color.black)
						{
							Console.Write(" BB ");
						}
						else
						{
							Console.Write(" WW ");
						}
					}
					Console.Write(" ");
				}
				Console.Write("|");
				Console.WriteLine(string.Empty);
			}
		}
	}

}
