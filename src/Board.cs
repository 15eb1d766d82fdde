/*
 * Models a Go board for a Monte Carlo style player. Stones are kept as groups: each group sits in
 * myGroup under a key, myGroupPosition maps every occupied point to that key, and myEmptyFields
 * lists the free points. place is the one path that changes stones; it merges friendly neighbours,
 * takes liberties from opponent groups and removes captured ones, records the ko point, updates
 * eyes and seki points, and remembers the centre of a compact captured shape. Legality comes from
 * checkPositionAsMove, which getmoves, the playout heuristics and the random picker all call.
 * playout alternates getPlayOutMove, place and changemycolortoMove, then scores with countnew,
 * while checkBoard runs an area analysis that adds eyes to groups. Many scratch collections,
 * counters and the last-move data are static, so every Board instance shares them and each call
 * overwrites what an earlier one left there.
 */
using System;
using System.Linq;
using System.Collections.Generic;


namespace CynoFen
{

    /// <summary>
    /// A point is one int, column plus row times myboardsize; on 9x9, point 20 is column 2, row 2,
    /// and every dictionary below is keyed that way. Instance fields describe one position. Static
    /// fields are scratch space and statistics shared by all boards, so the result of getmoves, the
    /// candidate dictionaries and the counters belong to whichever board used them last.
    /// </summary>
    class Board
    {
        public static int test = 0;
        /// <summary>
        /// Rounded centre of the one group that place just captured, when that group had 3 to 5
        /// stones and passed the compactness test there; -1 otherwise. place resets it before each
        /// placement, and getPlayOutMove may play it or clear it.
        /// </summary>
        public static int CenterOfDeadShapeMove = -1;
        /// <summary>
        /// Point of the stone whose placement produced CenterOfDeadShapeMove; getPlayOutMove uses
        /// the centre only while this point is still occupied.
        /// </summary>
        public static int CenterOfDeadShapeMove_Killer = -1;
        /// <summary>
        /// Empty point, later in point order than the one just tested, that checkPositionAsMove
        /// found next to it; -1 means none. Each scan that relies on it resets it first.
        /// </summary>
        private static int alsoChecked;
        /// <summary>
        /// Result of getmoves, cleared and refilled on each call; key and value are both the point.
        /// Callers get this shared instance, so a second getmoves call empties what the first one
        /// returned.
        /// </summary>
        public static Dictionary<int, int> moves = new Dictionary<int, int>();
        /// <summary>
        /// These two are only cleared, in Copy.
        /// </summary>
        public static Dictionary<int, int> movesb = new Dictionary<int, int>();
        public static Dictionary<int, int> movesw = new Dictionary<int, int>();
        /// <summary>
        /// Opponent groups that reached zero liberties during the current place call, keyed by
        /// group key, so a group touching the new stone on two sides is listed once.
        /// </summary>
        public static Dictionary<int, Group> thekilled = new Dictionary<int, Group>();
        /// <summary>
        /// Keys of the groups that countLivingGroup counted as alive during checkwongame; a listed
        /// group is not pulled in again by the recursion there.
        /// </summary>
        private static List<int> BAlive = new List<int>();
        private static List<int> WAlive = new List<int>();
        /// <summary>
        /// Playout candidates that capture an enemy group next to an endangered own group; the
        /// value is the liberty count reported after the move.
        /// </summary>
        private static Dictionary<int, int> capturesave = new Dictionary<int, int>();
        /// <summary>
        /// Candidates that extend or connect an own group, filled by savemoveForGroupWithLibs and
        /// getConnectMoves; the value is a reported liberty count.
        /// </summary>
        private static Dictionary<int, int> savemoves1 = new Dictionary<int, int>();
        /// <summary>
        /// Candidates from getHaneMoves; the value is the liberty count reported after the move.
        /// </summary>
        private static Dictionary<int, int> hanemoves = new Dictionary<int, int>();
        /// <summary>
        /// Candidates that shorten or capture the group of the last move, filled by
        /// getCaptureMoves.
        /// </summary>
        private static Dictionary<int, int> capturemoves1 = new Dictionary<int, int>();
        /// <summary>
        /// Counters of how often each playout category supplied the move, printed by writeboard.
        /// randmovescount is raised by checkSeki for each registered seki point and by
        /// filterMaxLiberties for each dropped candidate, not by getRandomMove.
        /// </summary>
        private static int savemovescount = 0;
        private static int hanemovescount = 0;
        private static int capturemovescount = 0;
        public static int randmovescount = 0;
        private static int noselfatarirandmovescount = 0;
        private static int capturesavemovescount = 0;

        /// <summary>
        /// Scratch copy of myEmptyFields that getRandomMove shrinks as it rejects points, so the
        /// board's own list stays intact.
        /// </summary>
        private static List<int> theList = new List<int>();

        /// <summary>
        /// One generator shared by every board.
        /// </summary>
        public static Random myRandom = new Random();
        /// <summary>
        /// Empty points that checkSeki judged to be shared liberties of two groups in seki; the
        /// list holds the keys of both groups. checkPositionAsMove refuses these points for both
        /// colours, getmoves does not shortcut them, and count adds their number to its result.
        /// </summary>
        public Dictionary<int, List<int>> sekiLibs = new Dictionary<int, List<int>>();
        /// <summary>
        /// Area ids, each the first point flood-filled into its area, for areas with at least one
        /// point that touches no stone of mySearchColor; buildAreas strikes these areas from every
        /// group's list.
        /// </summary>
        private List<int> bigArea = new List<int>();
        /// <summary>
        /// Keys of the mySearchColor groups gathered by buildChains; buildAreas clears it.
        /// </summary>
        private List<int> alifeChain = new List<int>();
        /// <summary>
        /// Group key to itself for mySearchColor groups; buildChains only adds to it.
        /// </summary>
        private Dictionary<int, int> Chain = new Dictionary<int, int>();
        /// <summary>
        /// Maps each point that is empty, or holds a stone not of mySearchColor, to the id of the
        /// connected area it was flood-filled into.
        /// </summary>
        private Dictionary<int, int> Area = new Dictionary<int, int>();
        /// <summary>
        /// Keyed by the group key of a mySearchColor group and listing the ids of the areas that
        /// touch it; removeChains and doBenson work on this.
        /// </summary>
        private Dictionary<int, List<int>> AreaNeighborGroups = new Dictionary<int, List<int>>();

        /// <summary>
        /// Occupied point to the key of its group in myGroup. An empty point has no entry, which is
        /// why ContainsKey serves as the occupancy test throughout.
        /// </summary>
        public Dictionary<int, int> myGroupPosition;
        /// <summary>
        /// Groups by key; a group started by place is keyed by the point of its first stone.
        /// </summary>
        public Dictionary<int, Group> myGroup;
        public int myboardsize;
        /// <summary>
        /// Point of the lone stone captured by the last placement, when the placed stone joined no
        /// friendly group and exactly one group died; -1 otherwise. checkPositionAsMove refuses an
        /// immediate one-stone retake there.
        /// </summary>
        public int myKoField;
        public Game myGame;
        public static Dictionary<int, int> neis = new Dictionary<int, int>();
        public static List<int> freeneis = new List<int>();
        /// <summary>
        /// myResult is set by the counting methods; myWinner holds color.empty while no side is
        /// decided.
        /// </summary>
        public double myResult;
        public color myWinner;
        /// <summary>
        /// Side to move; place does not change it, changemycolortoMove does.
        /// </summary>
        public color mytoMove;
        /// <summary>
        /// Points played on this board, in order; empty after initBoard and on a fresh Copy.
        /// </summary>
        public List<int> mymovehistory;
        /// <summary>
        /// Free points in the order they were added; getmoves depends on that order for the
        /// alsoChecked shortcut, and doBenson removes the points it turns into eyes.
        /// </summary>
        public List<int> myEmptyFields;
        /// <summary>
        /// Last played point and, below, its group; getPlayOutMove sets both for the heuristics,
        /// and -1 means no move is known.
        /// </summary>
        public static int lastMove = -1;
        /// <summary>
        /// Colour whose groups the area analysis in checkBoard is run for.
        /// </summary>
        private color mySearchColor;
        public static Group lastGroup;
        // hold playout top moves from Tree
        public static List<int> myPlayOutTopMoves = new List<int>();
        // hold own groups around last move (position of group in myGroups, number of libs of group)
        public static Dictionary<int, List<int>> ownAroundLastGroup = new Dictionary<int, List<int>>();
        #region setup
        /// <summary>
        /// Starts with Black to move and no free points listed; fillEmptyFieldsList has to run
        /// before moves can be generated.
        /// </summary>
        public Board(int boardsize, Game game)
        {
            myboardsize = boardsize;
            myGame = game;
            mymovehistory = new List<int>();
            myGroupPosition = new Dictionary<int, int>();
            myGroup = new Dictionary<int, Group>();
            myEmptyFields = new List<int>();
            mytoMove = color.black;
        }

        /// <summary>
        /// Appends without clearing, so it suits a freshly built board, which is how Copy uses it.
        /// </summary>
        public void fillEmptyFieldsList(List<int> theEmptys)
        {
            myEmptyFields.AddRange(theEmptys);
        }
        /// <summary>
        /// Rebuilds the free list from myGroupPosition in ascending point order.
        /// </summary>
        public void fillEmptyFieldsList()
        {
            myEmptyFields.Clear();
            for (int i = 0; i < myboardsize * myboardsize; i++)
            {
                if (!myGroupPosition.ContainsKey(i))
                {
                    myEmptyFields.Add(i);
                }
            }
        }
        #endregion setup

        #region workwithboard
        //place a stone on a position, capture opponent stones and check for eyes
        public void place(int thepos, color thecolor)
        {
            // Remembers a captured lone stone; it becomes the ko point only if the new stone
            // joined no friendly group and exactly one group died.
            int removeko = -1;
            Group combined = null;
            
            // thekilled is shared static state, so the previous placement's captures are cleared
            // first.
            thekilled.Clear();   
            CenterOfDeadShapeMove = -1;
            // Each neighbouring stone is handled by colour: same-colour groups are merged into
            // combined, and opponent groups lose this point as a liberty and are marked dead at
            // zero liberties.
            foreach (int neipos in Group.getNeighbors(thepos, myboardsize).Keys)
            {
                if (myGroupPosition.ContainsKey(neipos))
                {
                    if (myGroup[myGroupPosition[neipos]].myColor == thecolor)
                    {
                        if (combined == null) //placed group found and set up combined
                        {
                            combined = myGroup[myGroupPosition[neipos]];
                        }
                        else if (combined.myposition != myGroup[myGroupPosition[neipos]].myposition)
                        {
                            // The smaller group is merged into the larger one, and combined always
                            // ends as the group that received the merge.
                            if (myGroup[myGroupPosition[neipos]].myFields.Count > combined.myFields.Count)
                            {
                                myGroup[myGroupPosition[neipos]].merge(combined, this);
                                combined = myGroup[myGroupPosition[neipos]];
                            }
                            else
                            {
                                combined.merge(myGroup[myGroupPosition[neipos]], this);
                            }

                        }
                    }
                    else
                    {
                        // The point stops being a liberty and a potential eye of the opponent
                        // group.
                        if (myGroup[myGroupPosition[neipos]].myLibs.ContainsKey(thepos))
                        {
                            myGroup[myGroupPosition[neipos]].myLibs.Remove(thepos);
                            myGroup[myGroupPosition[neipos]].mypotEye.Remove(thepos);
                        }
                        // Tested after the removal, so a group whose last liberty was this point
                        // is caught here.
                        if (myGroup[myGroupPosition[neipos]].myLibs.Count == 0)
                        {
                            // For a one-stone group neipos is that stone's own point, which is
                            // where a retake would be played.
                            if (myGroup[myGroupPosition[neipos]].myFields.Count == 1)
                            {
                                removeko = neipos;
                            }
                            thekilled[myGroupPosition[neipos]] = myGroup[myGroupPosition[neipos]];
                        }
                    } //opponent
                }
            }
            // No friendly neighbour: the stone starts a new group keyed by its own point.
            if (combined == null)
            {
                myGroupPosition[thepos] = thepos;
                combined = new Group(thepos, myboardsize, thecolor, this);
                myGroup[myGroupPosition[thepos]] = combined;
            }
            else
            {
                // Joining an existing group means the capturing stone is not alone, so no ko is
                // recorded.
                combined.addField(thepos, this, false);
                removeko = -1;
            }

            // Capturing two or more groups at once never creates a ko.
            if (thekilled.Count > 1)
            {
                removeko = -1;
            }
            else if (thekilled.Count == 1)
            {
                Group thekilledtmp = thekilled.ElementAt(0).Value;
                // Only a single captured group of 3 to 5 stones gets a centre. Three stones keep
                // their centroid as it is. For four or five, the sum of squared distances from the
                // centre must not exceed 3 or 5. On 9x9 a T of points 1, 9, 10, 11 has centre 10
                // and sum 1+1+0+1 = 3, so it is kept. A straight four 0 to 3 rounds to centre 2
                // with sum 4+1+0+1 = 6 and is dropped, and a plus shape around 10 sums to 4 and is
                // kept.
                if (thekilledtmp.myFields.Count > 2 && thekilledtmp.myFields.Count < 6)
                {
                    CenterOfDeadShapeMove = getCenterOfDeadShapeMove(thekilled.ElementAt(0).Value);
                    if (thekilledtmp.myFields.Count > 3)
                    {
                        int sumdist = 0;
                        foreach (int killedpos in thekilledtmp.myFields.Keys)
                        {
                            // getdistance_int returns squared distances, so the thresholds below
                            // are on squares.
                            sumdist += getdistance_int(CenterOfDeadShapeMove, killedpos);
                        }
                        switch (thekilledtmp.myFields.Count)
                        {
                            case 4:
                                if (sumdist > 3)
                                {
                                    CenterOfDeadShapeMove = -1;
                                }
                                break;
                            case 5:
                                // not exactly true but :D
                                if (sumdist > 5)
                                {
                                    CenterOfDeadShapeMove = -1;
                                }
                                break;
                            default:
                                CenterOfDeadShapeMove = -1;
                                break;
                        }
                    }
                }
                // The capturing point is stored only when a centre survived the checks.
                if (CenterOfDeadShapeMove > -1) {
                    CenterOfDeadShapeMove_Killer = thepos;
                }
            }

            // Captured groups are processed only after the new stone belongs to a group, and
            // before checkeyes and checkSeki run, so those two see the result of every
            // Group.killed call.
            foreach (Group killedgroup in thekilled.Values)
            {
                killedgroup.killed(this);
            }

            // The ko point is overwritten on every placement, so it only blocks the move right
            // after the capture.
            myKoField = removeko;
            mymovehistory.Add(thepos);
            // Eyes of the placed stone's group are recomputed, the point leaves the free list, and
            // the group is tested for seki, in that order.
            combined.checkeyes(this);
            myEmptyFields.Remove(thepos);
            checkSeki(combined);
        }

        /// <summary>
        /// Averages the column and the row of every stone in the group and rounds each with
        /// Math.Round, whose default sends halves to the even number. On 9x9, points 0, 1, 9 and 10
        /// average to column 0.5 and row 0.5; both round to 0, giving point 0.
        /// </summary>
        private int getCenterOfDeadShapeMove(Group thekilled)
        {
            double x = 0;
            double y = 0;
            foreach (int pos in thekilled.myFields.Keys) {
                x += getx0(pos);
                y += gety0(pos);
            }
            x = x / thekilled.myFields.Count;
            y = y / thekilled.myFields.Count;
            return (int)Math.Round(x) + (int)Math.Round(y) * myboardsize;
        }

        /// <summary>
        /// Registers shared liberties as seki points when the just-placed group and one
        /// neighbouring group look locked together. The placed group qualifies only with at least 5
        /// stones, at most one eye and at most two liberties. A neighbouring group below 4 stones
        /// ends the test at once. A neighbour with the same liberty count (above one) and under two
        /// eyes is checked with issekix in both directions. Any other neighbour under two eyes ends
        /// the test, while two-eyed neighbours that do not match are passed over.
        /// </summary>
        private void checkSeki(Group groupfound)
        {
            if (groupfound.myFields.Count < 5 || groupfound.myEyes.Count > 1 || groupfound.myLibs.Count > 2)
            {
                return;
            }
            bool isseki = false;
            Group combined = null;
            foreach (int neipos in groupfound.myNeighbors.Keys)
            {
                if (myGroupPosition.ContainsKey(neipos))
                {
                    Group group = myGroup[myGroupPosition[neipos]];
                    if (group.myFields.Count < 4)
                    {
                        isseki = false;
                        break;
                    }
                    if (group.myLibs.Count > 1 && group.myLibs.Count == groupfound.myLibs.Count && group.myEyes.Count < 2)
                    {
                        isseki = true;
                        // Both calls receive true, because the assignment happens only after the
                        // right-hand side is evaluated, and the second call runs only if the first
                        // one passed.
                        isseki = issekix(groupfound, group, isseki) && issekix(group, groupfound, isseki);
                        if (isseki)
                        {
                            // When either group has fewer than 6 stones, both must be eyeless and
                            // have more than 4 stones for the seki to stand; two groups of 6 or
                            // more stones are accepted as they are.
                            if (group.myFields.Count < 6 || groupfound.myFields.Count < 6)
                            {
                                if (group.myEyes.Count == groupfound.myEyes.Count && group.myEyes.Count == 0)
                                {
                                    if (group.myFields.Count > 4 && groupfound.myFields.Count > 4) {
                                        combined = group;
                                    } else {
                                        isseki = false;
                                        break;
                                    }
                                }
                                else
                                {
                                    isseki = false;
                                    break;
                                }
                            }
                            else
                            {
                                combined = group;
                            }
                        }
                    }
                    else if (group.myEyes.Count < 2)
                    {
                        isseki = false;
                        break;
                    }
                }
            }
            if (isseki)
            {
                // Every other group bordering the partner, apart from the placed group, needs at
                // least two eyes; otherwise nothing is registered.
                foreach (int neipos in combined.myNeighbors.Keys)
                {
                    if (myGroupPosition.ContainsKey(neipos) && myGroupPosition[neipos] != groupfound.myposition && myGroup[myGroupPosition[neipos]].myEyes.Count < 2)
                    {
                        isseki = false;
                        break;
                    }
                }
                if (isseki)
                {
                    // Each non-eye liberty of the partner that is not an eye of the placed group
                    // becomes a seki point listing both group keys. The loop stops at the first
                    // liberty that is already registered, so an existing seki is not recorded
                    // again.
                    foreach (int libpos in combined.myLibs.Keys)
                    {
                        if (sekiLibs.ContainsKey(libpos))
                        {
                            break;
                        }
                        if (combined.myEyes.ContainsKey(libpos))
                        {
                            continue;
                        }
                        if (groupfound.myEyes.ContainsKey(libpos))
                        {
                            continue;
                        }
                        sekiLibs[libpos] = new List<int>();
                        sekiLibs[libpos].Add(groupfound.myposition);
                        sekiLibs[libpos].Add(combined.myposition);
                        randmovescount++;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the incoming flag unless a test fails. Each liberty of opp that is not one of
        /// its eyes must also be a liberty of groupfound. Each neighbour of that point must be
        /// either an empty point that opp has as a liberty, or a stone of one of the two groups. A
        /// failure sets the flag to false; the inner break only leaves the neighbour loop, but the
        /// flag stays false to the end.
        /// </summary>
        private bool issekix(Group groupfound, Group opp, bool isseki)
        {
            foreach (int libnei in opp.myLibs.Keys)
            {
                if (opp.myEyes.ContainsKey(libnei))
                {
                    continue;
                }
                if (!groupfound.myLibs.ContainsKey(libnei))
                {
                    isseki = false;
                    break;
                }
                foreach (int neinei in Group.getNeighbors(libnei, myboardsize).Keys)
                {
                    if (!myGroupPosition.ContainsKey(neinei))
                    {
                        if (!opp.myLibs.ContainsKey(neinei))
                        {
                            isseki = false;
                            break;
                        }
                    }
                    else if (!groupfound.myFields.ContainsKey(neinei) && !opp.myFields.ContainsKey(neinei))
                    {
                        isseki = false;
                        break;
                    }
                }
            }
            return isseki;
        }
        

        /// <summary>
        /// Declares a winner once the groups with at least two eyes, plus the groups linked to
        /// them, cover more than half the board after komi. bmoves and wmoves say whether each side
        /// can still move, which changes how liberties are credited. myWinner is never reset here,
        /// so an earlier result stands unless a test below overwrites it.
        /// </summary>
        public void checkwongame(bool bmoves, bool wmoves)
        {            
            int bcount = 0;
            int wcount = 0;

            BAlive.Clear();
            WAlive.Clear();

            foreach (Group cGroup in myGroup.Values)
            {
                if (cGroup.myColor == color.black)
                {
                    if (cGroup.myEyes.Count < 2)
                    {
                        continue;
                    }
                    bcount = countLivingGroup(bcount, cGroup, bmoves, wmoves);
                }
                else
                {
                    if (cGroup.myEyes.Count < 2)
                    {
                        continue;
                    }
                    wcount = countLivingGroup(wcount, cGroup, bmoves, wmoves);
                }
            }
            // A second count by countbyGroups; if either colour's total differs from the first
            // count, both colours take the second totals.
            int bcount2 = countbyGroups(BAlive, WAlive, wmoves, color.black);
            int wcount2 = countbyGroups(WAlive, BAlive, bmoves, color.white);

            if (bcount2 != bcount || wcount2 != wcount)
            {
                wcount = wcount2;
                bcount = bcount2;
            }

            // With 81 points on 9x9 and a dynamic komi of 7, Black needs 2*b > 88, so 45 points,
            // and White needs 2*w > 74, so 38. If both tests pass, White is set last.
            if (2 * bcount > myboardsize * myboardsize + myGame.getDynamicKomi())
            {
                myWinner = color.black;
            }
            if (2 * wcount > myboardsize * myboardsize - myGame.getDynamicKomi())
            {
                myWinner = color.white;
            }
        }

        /// <summary>
        /// Counts points over the groups not listed in Alive. When moves is false, groups not of
        /// colortocheck are also skipped unless opAlive lists them. Each remaining group adds its
        /// eyes and stones to eyefields, each point once. When the group has two eyes, or moves is
        /// false, its empty neighbours that are not eyes and not counted yet go to allnei. allnei
        /// counts in full when moves is false and otherwise half, rounded down, so 7 such points
        /// give 3.
        /// </summary>
        private int countbyGroups(List<int> Alive, List<int> opAlive, bool moves, color colortocheck)
        {
            List<int> eyefields = new List<int>();
            List<int> allnei = new List<int>();
            foreach (int grouppos in myGroup.Keys)
            {
                if (Alive.Contains(grouppos) || (!moves && !opAlive.Contains(grouppos) && myGroup[grouppos].myColor != colortocheck))
                {
                    continue;
                }
                Group cGroup = myGroup[grouppos];
                foreach (int seki in cGroup.myEyes.Keys)
                {
                    if (!eyefields.Contains(seki))
                    {
                        eyefields.Add(seki);
                    }
                }
                foreach (int field in cGroup.myFields.Keys)
                {
                    if (!eyefields.Contains(field))
                    {
                        eyefields.Add(field);
                    }
                }
                if (cGroup.myEyes.Count >= 2 || !moves)
                {
                    foreach (int nei in cGroup.myNeighbors.Keys)
                    {
                        if (!allnei.Contains(nei) && !cGroup.myEyes.ContainsKey(nei) && !myGroupPosition.ContainsKey(nei) && !eyefields.Contains(nei))
                        {
                            allnei.Add(nei);
                        }
                    }

                }
            }
            int count = eyefields.Count;
            if (!moves)
            {
                count += allnei.Count;
            }
            else
            {
                count += allnei.Count / 2;
            }
            return count;
        }

        /// <summary>
        /// Adds one living group's points to count, then pulls in weakly linked same-colour groups
        /// by recursion. Non-eye liberties (getLibertyCount minus eyes) count in full when the
        /// opponent cannot move. Otherwise only the first group counted, with count still 0, gets
        /// half of them, plus one when the other side is to move: 9 liberties and 2 eyes give 7/2 =
        /// 3, then 4. Stones and eyes always count, and the group enters BAlive or WAlive before
        /// the loop below runs.
        /// </summary>
        private int countLivingGroup(int count, Group cGroup, bool bmoves, bool wmoves)
        {
            // check if opponent can live, if not then myliving is double
            if (cGroup.myColor == color.black)
            {
                if (!wmoves)
                {
                    count += cGroup.getLibertyCount(this) - cGroup.myEyes.Count;
                }
                else 
                {
                    if (count == 0)
                    {
                        count += (cGroup.getLibertyCount(this) - cGroup.myEyes.Count) / 2;
                        if (mytoMove != color.black) // give the move :D
                        {
                            count++;
                        }
                    }
                }
                count += cGroup.myFields.Count;
                count += cGroup.myEyes.Count;
                BAlive.Add(cGroup.myposition);
            }
            else
            {
                if (!bmoves)
                {
                    count += cGroup.getLibertyCount(this) - cGroup.myEyes.Count;
                }
                else
                {
                    if (count == 0)
                    {
                        count += (cGroup.getLibertyCount(this) - cGroup.myEyes.Count) / 2;
                        if (mytoMove != color.white) // give the move :D
                        {
                            count++;
                        }
                    }
                }
                count += cGroup.myFields.Count;
                count += cGroup.myEyes.Count;
                WAlive.Add(cGroup.myposition);
            }
            foreach (Group gGroup in myGroup.Values)
            {
                if (gGroup.myColor != cGroup.myColor)
                {
                    continue;
                }
                if (gGroup.myEyes.Count >= 2 || BAlive.Contains(gGroup.myposition) || WAlive.Contains(gGroup.myposition))
                {
                    continue;
                }
                // Check for a one point jump and mark them as alive if that is so
                int nei = 0;
                // nonnei ends as the last shared empty point found; it is only used when there was
                // exactly one.
                int nonnei = -1;
                foreach (int neigh in cGroup.myNeighbors.Keys)
                {
                    if (gGroup.myNeighbors.ContainsKey(neigh) && !myGroupPosition.ContainsKey(neigh))
                    {
                        nei++;
                        nonnei = neigh;
                    }
                }
                // Two or more empty points shared by the neighbourhoods of both groups link them,
                // so the other group is counted as alive too.
                if (nei > 1)
                {
                    count = countLivingGroup(count, gGroup, bmoves, wmoves);
                    continue;
                }
                if (nei == 1)
                {
                    // A single shared point links the groups only when it has exactly one empty
                    // neighbour and no opponent stone next to it; meeting an opponent stone sets
                    // otherlib to 2 and stops the scan.
                    int otherlib = 0;
                    foreach (int gneis in Group.getNeighbors(nonnei, myboardsize).Keys)
                    {
                        if (!myGroupPosition.ContainsKey(gneis))
                        {
                            otherlib++;
                        }
                        else
                        {
                            if (myGroup[myGroupPosition[gneis]].myColor != gGroup.myColor)
                            {
                                otherlib = 2;
                                break;
                            }
                        }
                    }
                    if (otherlib == 1)
                    {
                        count = countLivingGroup(count, gGroup, bmoves, wmoves);
                        continue;
                    }
                }
            }
            return count;
        }
        #endregion
        #region help
        public color getopponent(color thecolor)
        {
            if (thecolor == color.black)
            {
                return color.white;
            }
            return color.black;
        }

        /// <summary>
        /// Any colour other than black, color.empty included, is followed by black.
        /// </summary>
        internal void changemycolortoMove()
        {
            if (mytoMove == color.black)
            {
                mytoMove = color.white;
            }
            else
            {
                mytoMove = color.black;
            }
        }
        #endregion help

        #region fields
        /// <summary>
        /// Move list for thecolor that includes the edge retake test of checkNoSuperKo.
        /// </summary>
        public Dictionary<int, int> getmoves(color thecolor)
        {
            return getmoves(thecolor, true);
        }
        /// <summary>
        /// Walks myEmptyFields in order and keeps each point that checkPositionAsMove accepts; when
        /// isinitialmove is true, the point must also pass checkNoSuperKo. The dictionary returned
        /// is the shared static moves.
        /// </summary>
        public Dictionary<int, int> getmoves(color thecolor, bool isinitialmove)
        {
            moves.Clear();
            // temp workaround for move that was never returned before (same as next field from real neighbors => same liberty)
            alsoChecked = -1;
            foreach (int thepos in myEmptyFields)
            {
                // alsoChecked is set inside checkPositionAsMove when the point just tested had
                // this later empty neighbour; that neighbour is accepted without its own check
                // unless it is a seki liberty.
                if (thepos == alsoChecked && !sekiLibs.ContainsKey(thepos))
                {
                    // The shortcut skips both checkPositionAsMove and checkNoSuperKo. The point
                    // was found next to an earlier free point, so it has an empty neighbour and
                    // would have passed the liberty test anyway.
                    moves[thepos] = thepos;
                    continue;
                }
                bool moveisok = checkPositionAsMove(thecolor, thepos);

                if (moveisok)
                {
                    if (!isinitialmove || checkNoSuperKo(thepos, thecolor))
                    {
                        moves[thepos] = thepos;
                    }
                }
            }
            return moves;
        }

        /// <summary>
        /// Refuses one pattern only, and only for points with distance 0 from an edge as getx and
        /// gety compute it, such as column 0 or, on 9x9, column 8. The move must report a single
        /// liberty and have exactly one neighbouring point with a stone of thecolor, a lone stone
        /// that is also on such a line. It is refused when every neighbour of that stone's other
        /// liberty is a stone of thecolor. Every other case returns true.
        /// </summary>
        private bool checkNoSuperKo(int pos, color thecolor)
        {
            int xIndex = myboardsize / 2 - Math.Abs(pos % myboardsize - myboardsize / 2);
            int yIndex = myboardsize / 2 - Math.Abs(pos / myboardsize - myboardsize / 2);
            if (xIndex == 0 || yIndex == 0)
            {
                if (Group.getLibertyCount_full(pos, this, 1) == 1)
                {
                    Group dying = null;
                    foreach (int neipos in Group.getNeighbors(pos, myboardsize).Keys)
                    {
                        if (myGroupPosition.ContainsKey(neipos) && myGroup[myGroupPosition[neipos]].myColor == thecolor)
                        {
                            if (dying == null)
                            {
                                dying = myGroup[myGroupPosition[neipos]];
                            }
                            else
                            {
                                dying = null;
                                break;
                            }
                        }
                    }
                    if (dying != null && dying.myFields.Count == 1)
                    {
                        xIndex = myboardsize / 2 - Math.Abs(dying.myposition % myboardsize - myboardsize / 2);
                        yIndex = myboardsize / 2 - Math.Abs(dying.myposition / myboardsize - myboardsize / 2);
                        if (xIndex == 0 || yIndex == 0)
                        {
                            int theliberty = -1;
                            foreach (int theliberties in dying.myLibs.Keys)
                            {
                                if (theliberties != pos)
                                {
                                    theliberty = theliberties;
                                }
                            }

                            foreach (int neipos in Group.getNeighbors(theliberty, myboardsize).Keys)
                            {
                                if (!myGroupPosition.ContainsKey(neipos))
                                {
                                    return true;
                                }
                                if (myGroup[myGroupPosition[neipos]].myColor != thecolor)
                                {
                                    return true;
                                }
                            }
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Decides whether thecolor may play pos. Occupied points and seki points are refused, and
        /// alsoChecked is accepted at once. Otherwise the first empty neighbour found makes the
        /// move legal, and becomes alsoChecked if it comes later in point order. A point with no
        /// empty neighbour is legal when a neighbouring own group keeps a liberty after the move,
        /// or when a neighbouring opponent group is in atari, except for a one-stone retake on
        /// myKoField.
        /// </summary>
        private bool checkPositionAsMove(color thecolor, int pos)
        {
            if (myGroupPosition.ContainsKey(pos))
            {
                return false;
            }
            if (sekiLibs.ContainsKey(pos))
            {
                return false;
            }
            bool moveisok = false;
            int libertycount = 0;

            if (pos == alsoChecked)
            { // workaround for able move skipped from neighbor string calculation
                return true;
            } 
            foreach (int neighborpos in Group.getNeighbors(pos, myboardsize).Keys)
            {
                if (!myGroupPosition.ContainsKey(neighborpos))
                {
                    libertycount++;
                    // Only a later neighbour can still come up in a forward scan of a free list in
                    // ascending order, which is how fillEmptyFieldsList builds it.
                    if (neighborpos > pos)
                    {
                        alsoChecked = neighborpos;
                    }
                    break;
                }
            }
            // No empty neighbour was found, so every neighbour is a stone and the group lookups
            // below cannot miss.
            if (libertycount == 0)
            {
                foreach (int neighborpos in Group.getNeighbors(pos, myboardsize).Keys)
                {
                    Group neighborgroup = myGroup[myGroupPosition[neighborpos]];
                    int groupliberty = neighborgroup.getLibertyCount(this);
                    // Filling an eye is refused outright if the eye belongs to thecolor, or to a
                    // group with two eyes or more than one liberty; an opponent's single eye is
                    // playable only when that group is down to one liberty.
                    if (neighborgroup.myEyes.ContainsKey(pos))
                    {
                        if (neighborgroup.myColor == thecolor || neighborgroup.myEyes.Count > 1 || groupliberty > 1)
                        {
                            moveisok = false;
                            libertycount = 0;
                            break;
                        }
                    }

                    if (neighborgroup.myColor == thecolor)
                    {
                        // Connecting to an own group gains its liberties minus the one being
                        // filled: a group with 3 liberties leaves 2, so the move is legal.
                        libertycount += groupliberty - 1;
                        if (libertycount > 0)
                        {
                            break;
                        }
                    }
                    else if (pos != myKoField || neighborgroup.myFields.Count > 1) //no 1-stone-ko
                    {
                        // An opponent group in atari is captured by this move, which makes the
                        // move legal without liberties of its own. The retake of a single stone on
                        // myKoField is skipped before this test, while capturing a larger group
                        // there is still allowed.
                        if (groupliberty == 1)
                        {
                            moveisok = true;
                            break;
                        }
                    }
                }
            }
            if (libertycount > 0)
            {
                moveisok = true;
            }
            return moveisok;
        }
        //initializes the board
        public void initBoard()
        {
            // Clears stones, history and free points, the winner and the ko point, and drops the
            // game's tree root; myEmptyFields must be refilled before any moves exist.
            mymovehistory.Clear();
            myGroup.Clear();
            myEmptyFields.Clear();
            myGroupPosition.Clear();
            myWinner = color.empty;
            myGame.theRoot = null;
            myKoField = -1;
        }
        /// <summary>
        /// Builds a separate position for playouts. Groups are copied through Group.Copy, which is
        /// handed this source board, and the point map, ko point, side to move and free points are
        /// copied as well. Move history and sekiLibs start empty on the copy. As a side effect, the
        /// static movesb and movesw are cleared.
        /// </summary>
        public Board Copy()
        {
            Board newBoard = new Board(myboardsize, myGame);
            newBoard.myGroupPosition = DictCopy2(myGroupPosition);
            newBoard.myGroup = DictCopy(myGroup, this);
            newBoard.myKoField = myKoField;
            newBoard.mytoMove = mytoMove;
            movesb.Clear();
            movesw.Clear();
            newBoard.fillEmptyFieldsList(myEmptyFields);
            return newBoard;
        }
        public static Dictionary<int, Group> DictCopy(Dictionary<int, Group> theDictToCopy, Board theBoard)
        {
            Dictionary<int, Group> newDict = new Dictionary<int, Group>();
            foreach (int theKey in theDictToCopy.Keys.ToArray())
            {
                newDict[theKey] = theDictToCopy[theKey].Copy(theBoard);
            }
            return newDict;
        }
        public static Dictionary<int, int> DictCopy2(Dictionary<int, int> theDictToCopy)
        {
            return new Dictionary<int, int>(theDictToCopy);
        }
        public static Dictionary<int, List<int>> DictCopy3(Dictionary<int, List<int>> theDictToCopy)
        {
            // The dictionary is new, but its List values are the same instances as in the source.
            return new Dictionary<int, List<int>>(theDictToCopy);
        }

        /// <summary>
        /// Runs the area analysis for thecolor, then sums the stones of its groups that have eyes
        /// plus each distinct eye point. myResult is the number of points minus 2*sum, plus komi
        /// for Black and minus it for White. A negative result makes thecolor the winner; otherwise
        /// myWinner is empty. On 9x9 with komi 7, Black needs a sum of 45 (81 - 90 + 7 = -2) and
        /// White 38 (81 - 76 - 7 = -2).
        /// </summary>
        public void countBenson(color thecolor)
        {
            int sum = 0;
            List<int> emptyeyefields = new List<int>();
            checkBoard(thecolor);
            foreach (Group thegroup in myGroup.Values.Where(y => y.myColor == thecolor && y.myEyes.Count > 0))
            {
                sum += thegroup.myFields.Count;
                foreach (int free in thegroup.myEyes.Keys)
                {
                    if (!emptyeyefields.Contains(free))
                    {
                        emptyeyefields.Add(free);
                        sum += 1;
                    }
                }
            }
            double komi = 1;
            if (thecolor == color.white)
            {
                komi = -1;
            }
            myResult = myboardsize * myboardsize - 2 * sum + komi * myGame.getDynamicKomi();
            if (myResult < 0)
            {
                myWinner = thecolor;
            }
            else
            {
                myWinner = color.empty;
            }
        }
        /// <summary>
        /// Counts White's stones plus each distinct liberty of a White group as White's. myResult
        /// is the number of points minus 2*sum, minus komi, plus the seki points; positive means
        /// Black, and a negative result goes to White as a positive value. On 9x9 with sum 38, komi
        /// 7 and no seki: 81 - 76 - 7 = -2, White by 2.
        /// </summary>
        private void count()
        {
            int sum = 0;
            List<int> emptylibs = new List<int>();
            foreach (Group thegroup in myGroup.Values.Where(y => y.myColor == color.white))
            {
                sum += thegroup.myFields.Count;
                foreach (int free in thegroup.myLibs.Keys)
                {
                    if (!emptylibs.Contains(free))
                    {
                        emptylibs.Add(free);
                        sum += 1;
                    }
                }
            }
            myResult = myboardsize * myboardsize - 2 * sum - myGame.getDynamicKomi() + sekiLibs.Count;
            //count sekilibs
            if (myResult > 0)
            {
                myWinner = color.black;
            }
            else if (myResult < 0)
            {
                myWinner = color.white;
                myResult = -myResult;
            }
            else
            {
                myWinner = color.empty;
            }
        }
        /// <summary>
        /// Scoring used at the end of playout. White gets its stones and each distinct liberty of
        /// its groups. A liberty of a group with fewer than two eyes counts only when no Black
        /// stone touches it; the first Black stone found next to such a liberty is collected in
        /// deadfields and subtracted. All other points are implicitly Black's. On 9x9 with a White
        /// sum of 36, 2 dead fields and komi 7: 81 - 2 - 72 - 7 = 0, so there is no winner.
        /// </summary>
        private void countnew()
        {
            int sum = 0;
            List<int> emptylibs = new List<int>();
            List<int> deadfields = new List<int>(); //field counts as eye when alive groups around there
            foreach (Group theWhiteGroup in myGroup.Values.Where(y => y.myColor == color.white))
            {
                sum += theWhiteGroup.myFields.Count;
                foreach (int free in theWhiteGroup.myLibs.Keys)
                {
                    if (!emptylibs.Contains(free))
                    {
                        if (theWhiteGroup.myEyes.Count > 1) // only white eye
                        {
                            emptylibs.Add(free);
                            sum += 1;
                        }
                        else
                        {
                            bool noblackgroup = true;
                            foreach (int neighb in Group.getNeighbors(free, myboardsize).Keys)
                            {
                                if (myGroupPosition.ContainsKey(neighb))
                                {
                                    if (myGroup[myGroupPosition[neighb]].myColor == color.black)
                                    {
                                        noblackgroup = false;
                                        if (!deadfields.Contains(neighb))
                                        {
                                            deadfields.Add(neighb);
                                        }
                                        break;
                                    }
                                }
                            }
                            if (noblackgroup)
                            {
                                emptylibs.Add(free);
                                sum += 1;
                            }
                        }
                    }
                }
            }
            myResult = myboardsize * myboardsize - deadfields.Count - 2 * sum - myGame.getDynamicKomi();
            if (myResult > 0)
            {
                myWinner = color.black;
            }
            else if (myResult < 0)
            {
                myWinner = color.white;
                myResult = -myResult;
            }
            else
            {
                myWinner = color.empty;
            }
        }
        #endregion fields

        // to get dame moves, it searches for a neutral big eye (only dame points)
        public int getanyNeutralMove(int themove)
        {
            // Returns the first dame point: a non-eye liberty of a probably-alive group that
            // touches a probably-alive opponent group and is a legal move. Otherwise themove is
            // passed back unchanged. The alsoChecked hint of an earlier scan is cleared first.
            alsoChecked = -1;
            foreach (Group thegroup in myGroup.Values)
            {
                if (thegroup.alivestat > 0.5)
                {
                    foreach (int free in thegroup.myLibs.Keys)
                    {
                        if (thegroup.myEyes.ContainsKey(free))
                        {
                            continue;
                        }
                        foreach (int neighb in Group.getNeighbors(free, myboardsize).Keys)
                        {
                            if (myGroupPosition.ContainsKey(neighb))
                            {
                                if (myGroup[myGroupPosition[neighb]].myColor != thegroup.myColor && myGroup[myGroupPosition[neighb]].alivestat > 0.5)
                                {
                                    // A free point qualifies when the liberties reported after
                                    // playing it are at least the group's current count, which is
                                    // also passed as the limit, or when the group has two eyes.
                                    if (Group.getLibertyCount_full(free, this, thegroup.myLibs.Count) >= thegroup.myLibs.Count || thegroup.myEyes.Count > 1)
                                    {
                                        if (checkPositionAsMove(mytoMove, free))
                                        {
                                            return free;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return themove;
        }
        public int getx(int pos)
        { //calculates the distance from an edge
            // On 9x9, point 20 is column 2 and gives 4 - |2 - 4| = 2, while the centre column 4
            // gives 4.
            return myboardsize / 2 - Math.Abs(pos % myboardsize - myboardsize / 2);
        }
        public int gety(int pos)
        { //calculates the distance from an edge
            return myboardsize / 2 - Math.Abs(pos / myboardsize - myboardsize / 2);
        }
        //get euclidian distance between a and b
        public double getdistance(int a, int b)
        {
            return Math.Sqrt((getx0(a) - getx0(b)) * (getx0(a) - getx0(b)) + (gety0(a) - gety0(b)) * (gety0(a) - gety0(b)));
        }

        public int getdistance_int(int a, int b)
        {
            // Squared Euclidean distance: on 9x9, points 0 and 10 give 1 + 1 = 2, and points 0 and
            // 2 give 4.
            return ((getx0(a) - getx0(b)) * (getx0(a) - getx0(b)) + (gety0(a) - gety0(b)) * (gety0(a) - gety0(b)));
        }

        public int getx0(int pos)
        {
            // Column, with gety0 giving the row: point 20 on 9x9 is column 2, row 2.
            return pos % (myboardsize);
        }
        public int gety0(int pos)
        {
            return pos / (myboardsize);
        }
        public void writeboardandwait()
        {
            // Reads a key from the console after printing, so the output can be inspected.
            writeboard();
            while (Console.ReadKey().ToString() == string.Empty) ;
        }
        /// <summary>
        /// Debug print of the board. Each row is written as five strips side by side: stones, shown
        /// as the first letter of the colour name and upper case on the last move; the last digit
        /// of each stone's group liberty count; legal moves, shown as b, w, or a for both; the last
        /// digit of the group key; and e on eye points. Below the frame it prints the playout
        /// category counters.
        /// </summary>
        public void writeboard()
        {
            // getmoves returns the shared static dictionary and clears it on every call, so the
            // black result is copied before white is asked for; both calls also overwrite
            // alsoChecked.
            Dictionary<int, int> movels = DictCopy2(getmoves(color.black));
            Dictionary<int, int> movelsw = DictCopy2(getmoves(color.white));
            Console.Write("+");
            for (int i = 0; i < myboardsize; i++)
            {
                Console.Write("-");
            }
            if (mymovehistory.Count > 0)
            {
                Console.WriteLine("+ " + mymovehistory.Last());
            }
            else
            {
                Console.WriteLine();
            }
            string out1 = string.Empty;
            string out2 = string.Empty;
            string out3 = string.Empty;
            string out4 = string.Empty;
            string out5 = string.Empty;
            for (int pos = 0; pos < myboardsize * myboardsize; pos++)
            {

                if (pos % myboardsize == 0)
                {
                    out1 += "|";
                    out2 += "|";
                    out3 += "|";
                    out4 += "|";
                    out5 += "|";
                }
                if (movels.ContainsKey(pos) && movelsw.ContainsKey(pos))
                {
                    out3 += "a";
                }
                else if (movels.ContainsKey(pos))
                {
                    out3 += "b";
                }
                else if (movelsw.ContainsKey(pos))
                {
                    out3 += "w";
                }
                else
                {
                    out3 += " ";
                }

                if (!myGroupPosition.ContainsKey(pos))
                {
                    out1 += " ";
                    out2 += " ";
                    out4 += " ";
                }
                else
                {
                    string stoneletter = myGroup[myGroupPosition[pos]].myColor.ToString().Substring(0, 1);
                    if (mymovehistory.Count > 0 && pos == mymovehistory.Last())
                    {
                        stoneletter = stoneletter.ToUpper();
                    }
                    out1 += stoneletter;

                    int libcount = myGroup[myGroupPosition[pos]].getLibertyCount(this);
                    // Only the last digit is printed so each point stays one character wide; 12
                    // liberties show as 2.
                    out2 += libcount.ToString().Substring(libcount.ToString().Length - 1);
                    out4 += myGroupPosition[pos].ToString().Substring(myGroupPosition[pos].ToString().Length - 1);
                }


                bool eyeout = false;
                List<int> wrote = new List<int>();
                foreach (Group thegroup in myGroup.Values)
                {
                    if (thegroup.myEyes.ContainsKey(pos) && !wrote.Contains(pos))
                    {
                        out5 += "e";
                        eyeout = true;
                        wrote.Add(pos);
                    }
                }
                if (!eyeout)
                {
                    out5 += " ";
                }
                if (pos % myboardsize == myboardsize - 1)
                {
                    out1 += "|";
                    out2 += "|";
                    out3 += "|";
                    out4 += "|";
                    out5 += "|";
                    Console.WriteLine(out1 + out2 + out3 + out4 + out5);
                    out1 = string.Empty;
                    out2 = string.Empty;
                    out3 = string.Empty;
                    out4 = string.Empty;
                    out5 = string.Empty;
                }
            }
            Console.Write("+");
            for (int i = 0; i < myboardsize; i++)
            {
                Console.Write("-");
            }
            Console.WriteLine("+");
            Console.WriteLine(capturesavemovescount.ToString() + " csav " + savemovescount.ToString() + " save " + hanemovescount.ToString() + " hane " + capturemovescount.ToString() + " capt " + noselfatarirandmovescount.ToString() + " nosr " + randmovescount.ToString() + " rand ");
        }
        #region BenSon
        /// <summary>
        /// Runs the area analysis for thecolor in a fixed order: buildAreas resets the collections
        /// that buildChains and doBenson then fill and read. The result is written into the groups'
        /// myEyes, and those points leave myEmptyFields.
        /// </summary>
        public void checkBoard(color thecolor)
        {
            mySearchColor = thecolor;
            buildAreas();
            buildChains();
            doBenson();
        }
        /// <summary>
        /// Repeats removeChains until nothing more is dropped. Every point of every area still
        /// listed for a group then becomes an eye of that group and leaves the free list, so it is
        /// no longer offered as a move. Example: group A lists areas 5 and 30, and group B only
        /// area 30. The first round drops B and strips area 30 from A, the next round drops A, and
        /// no eyes are added.
        /// </summary>
        private void doBenson()
        {
            // build chains, remove chains 
            bool removedchains = true;
            while (removedchains)
            {
                removedchains = removedchains && removeChains();
            }
            int eyes = 0;
            if (AreaNeighborGroups.Count > 0)
            {
                foreach (int groupid in AreaNeighborGroups.Keys)
                {
                    foreach (int key in AreaNeighborGroups[groupid])
                    {
                        // Area is scanned for every point carrying this id, which is how an area
                        // id is expanded back into its points.
                        IEnumerable<KeyValuePair<int, int>> areaIDsForThisGroup = Area.Where(kvp => kvp.Value == key);
                        foreach (KeyValuePair<int, int> thekvp in areaIDsForThisGroup)
                        {
                            if (!myGroup[groupid].myEyes.ContainsKey(thekvp.Key))
                            {
                                myGroup[groupid].myEyes[thekvp.Key] = thekvp.Key;
                                myEmptyFields.Remove(thekvp.Key);
                                eyes++;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// One pruning round: each group touching fewer than two areas is dropped, and every area
        /// it touched is removed from the lists of the remaining groups. Returns false when no
        /// group was dropped.
        /// </summary>
        private bool removeChains()
        {
            List<int> removelist = new List<int>();
            List<int> masterlist = new List<int>();
            foreach (int areaid in AreaNeighborGroups.Keys)
            {
                if (AreaNeighborGroups[areaid].Count < 2)
                {
                    removelist.Add(areaid);
                }
            }
            if (removelist.Count == 0)
            {
                return false;
            }
            foreach (int removekey in removelist)
            {
                foreach (int containedkey in AreaNeighborGroups[removekey])
                {
                    if (!masterlist.Contains(containedkey))
                    {
                        masterlist.Add(containedkey);
                    }
                }
                AreaNeighborGroups.Remove(removekey);
            }
            foreach (List<int> remaininglist in AreaNeighborGroups.Values)
            {
                foreach (int removeit in masterlist)
                {
                    if (remaininglist.Contains(removeit))
                    {
                        remaininglist.Remove(removeit);
                    }
                }

            }
            return true;
        }

        /// <summary>
        /// Records every mySearchColor group in Chain and alifeChain.
        /// </summary>
        private void buildChains()
        {
            foreach (int groupid in myGroup.Keys)
            {
                if (myGroup[groupid].myColor == mySearchColor)
                {
                    Chain[groupid] = groupid;
                    alifeChain.Add(groupid);
                }
            }
        }

        /// <summary>
        /// Clears the area data and flood-fills from each empty point not yet in an area. A fill
        /// spreads over empty points and over stones not of mySearchColor, stops at mySearchColor
        /// stones, and records which groups it touches. Every area in bigArea is then removed from
        /// all group lists, leaving only areas whose every point touches a mySearchColor stone; a
        /// lone empty point enclosed by such stones is one.
        /// </summary>
        private void buildAreas()
        {
            alifeChain.Clear();
            bigArea.Clear();
            Area.Clear();
            AreaNeighborGroups.Clear();
            for (int pos = 0; pos < myboardsize * myboardsize; pos++)
            {
                if (Area.ContainsKey(pos))
                {
                    continue;
                }
                if (myGroupPosition.ContainsKey(pos))
                {
                    continue;
                }
                buildNewArea(pos);
            }
            foreach (int areaid in Area.Values)
            {
                if (bigArea.Contains(areaid))
                {
                    foreach (List<int> groupareaids in AreaNeighborGroups.Values)
                    {
                        if (groupareaids.Contains(areaid))
                        {
                            groupareaids.Remove(areaid);
                        }
                    }

                }
            }
        }

        private void buildNewArea(int pos)
        {
            addNeighbors(pos, pos);
        }

        /// <summary>
        /// Recursive depth-first fill. pos joins area areapos, and unvisited neighbours that are
        /// empty or not of mySearchColor are filled next. Each mySearchColor neighbour gets areapos
        /// added to its group's list. If pos touches no mySearchColor stone, the whole area goes
        /// into bigArea.
        /// </summary>
        private void addNeighbors(int pos, int areapos)
        {
            Area[pos] = areapos;
            bool bigarea = true;
            foreach (int theNeighbor in Group.getNeighbors(pos, myboardsize).Keys)
            {
                if (Area.ContainsKey(theNeighbor))
                {
                    continue;
                }
                if (!myGroupPosition.ContainsKey(theNeighbor) || myGroup[myGroupPosition[theNeighbor]].myColor != mySearchColor)
                {
                    addNeighbors(theNeighbor, areapos);
                }
                else
                {
                    if (!AreaNeighborGroups.ContainsKey(myGroupPosition[theNeighbor]))
                    {
                        AreaNeighborGroups[myGroupPosition[theNeighbor]] = new List<int>();
                    }
                    if (!AreaNeighborGroups[myGroupPosition[theNeighbor]].Contains(areapos))
                    {
                        AreaNeighborGroups[myGroupPosition[theNeighbor]].Add(areapos);
                    }
                    bigarea = false;
                }
            }
            
            if (bigarea && !bigArea.Contains(areapos))
            {
                bigArea.Add(areapos);
            }
        }
        #endregion
        #region playout
        /// <summary>
        /// Plays the position out. The side to move plays the point from getPlayOutMove, or passes
        /// when it returns -1, and the turn always switches. The loop ends once each side's latest
        /// turn was a pass, once myWinner is no longer empty, or once the history reaches 15 times
        /// the number of points (1215 on 9x9); countnew then scores.
        /// </summary>
        public void playout(Tree theTree) {
            bool blackcanmove = true;
            bool whitecanmove = true;
            do
            {
                if (mytoMove == color.black)
                { 
                    int playout = getPlayOutMove(theTree);
                    if (playout > -1)
                    {
                        place(playout, mytoMove);
                        blackcanmove = true;
                    }
                    else
                    {
                        blackcanmove = false; // skip

                    }
                }
                else
                {
                   int playout = getPlayOutMove(theTree);
                   if (playout > -1)
                   {
                       place(playout, mytoMove);
                       whitecanmove = true;
                   }
                   else
                   {
                       whitecanmove = false;
                   } 
                }
                changemycolortoMove();

                if (!blackcanmove && !whitecanmove)
                {
                    break;
                }
            }while (myWinner == color.empty && mymovehistory.Count < myboardsize * myboardsize * 15);
            countnew();
        }

        /// <summary>
        /// Chooses the playout move for mytoMove: tactical answers around the last move first, then
        /// the cavity of a compact captured shape, then getRandomMove. Returns -1 to pass.
        /// </summary>
        private int getPlayOutMove(Tree theTree)
        {
            int playout;
            alsoChecked = -1; // a first line group cannot have a single connection move to its real neighbors
            if (myEmptyFields.Count < 2)
            {
                if (myEmptyFields.Count == 0) {
                    return -1;
                }
                // With a single free point, only that point is tried and the heuristics are
                // skipped.
                playout = myEmptyFields[0];
                if (checkPositionAsMove(mytoMove, playout))
                {
                    return playout;
                }
                return -1;
            }
            lastMove = -1;
            // lastMove comes from this board's history or, before this board has moved, from the
            // tree's static history; lastGroup is the group now holding that point.
            if (mymovehistory.Count > 0)
            {
                lastMove = mymovehistory[mymovehistory.Count - 1];
                lastGroup = myGroup[myGroupPosition[lastMove]];
            }
            else if (Tree.myMoveHistory.Count > 0)
            {
                lastMove = Tree.myMoveHistory[Tree.myMoveHistory.Count - 1];
                lastGroup = myGroup[myGroupPosition[lastMove]];
            }
            //moves from last
            playout = getPlayOutMoveFromLast();
            if (playout != -1)
            {
                return playout;
            }

            // check for a killed shape
            // when a shape is killed, play into its cavity, thus killing it again
            if (Board.CenterOfDeadShapeMove > -1) {
                // The centre is played only if it is legal and the capturing stone is still on the
                // board. If the capturing group, or any group next to the centre, has eyes,
                // potential eyes or more than 8 liberties, the centre is dropped.
                if (checkPositionAsMove(mytoMove, Board.CenterOfDeadShapeMove) && myGroupPosition.ContainsKey(CenterOfDeadShapeMove_Killer)) {
                    // killer has eyes?
                    if (myGroup[myGroupPosition[Board.CenterOfDeadShapeMove_Killer]].myEyes.Count > 0 
                        || myGroup[myGroupPosition[Board.CenterOfDeadShapeMove_Killer]].mypotEye.Count > 0
                        || myGroup[myGroupPosition[Board.CenterOfDeadShapeMove_Killer]].myLibs.Count > 8) 
                    {
                        CenterOfDeadShapeMove = -1;
                    } else {
                        foreach (int nei in Group.getNeighbors(Board.CenterOfDeadShapeMove, myboardsize).Keys) {
                            if (myGroupPosition.ContainsKey(nei)) {
                                if (myGroup[myGroupPosition[nei]].myEyes.Count > 0
                                    || myGroup[myGroupPosition[nei]].mypotEye.Count > 0
                                    || myGroup[myGroupPosition[nei]].myLibs.Count > 8) {
                                        CenterOfDeadShapeMove = -1;
                                        break;
                                } 
                            }
                        }
                    }
                    if (CenterOfDeadShapeMove > -1) {
                        return CenterOfDeadShapeMove;
                    }
                    CenterOfDeadShapeMove = -1;   
                }
                // The centre is cleared whenever it is not returned, and place resets it on every
                // placement, so each captured shape is tried once.
                CenterOfDeadShapeMove = -1;
            }
            return getRandomMove();
        }

        /// <summary>
        /// Tactical candidates in a fixed priority, each one picked uniformly at random from its
        /// dictionary. With a last move: urgent counter-captures now and then, then saving own
        /// groups in atari next to it (capturing first, then extending), then hane. After that,
        /// with or without a last move: capture the last group at 1 liberty, save at 2, capture at
        /// 2, save at 3, connect, capture at 3. -1 means no candidate.
        /// </summary>
        private int getPlayOutMoveFromLast()
        {
            if (lastMove > -1)
            {
                // Next(0, 12) yields 0 to 11, so urgent moves are computed on 2 draws in 12.
                if (myRandom.Next(0, 12) < 2)
                {
                    geturgentMoves();
                    if (capturesave.Count > 0)
                    {
                        capturesavemovescount++;
                        return capturesave.ElementAt(myRandom.Next(0, capturesave.Count)).Key;
                    }
                }
                // check for emergencies in own groups around
                createownAround();
                getSaveMoves(1);
                if (capturesave.Count > 0)
                {
                    capturesavemovescount++;
                    return capturesave.ElementAt(myRandom.Next(0, capturesave.Count)).Key;
                }
                if (savemoves1.Count > 0)
                {
                    savemovescount++;
                    return savemoves1.ElementAt(myRandom.Next(0, savemoves1.Count)).Key;
                }
                getHaneMoves();
                if (hanemoves.Count > 0)
                {
                    hanemovescount++;
                    return hanemoves.ElementAt(myRandom.Next(0, hanemoves.Count)).Key;
                }
            }
            getCaptureMoves(1);
            if (capturemoves1.Count > 0)
            {
                capturemovescount++;
                return capturemoves1.ElementAt(myRandom.Next(0, capturemoves1.Count)).Key;
            }
            getSaveMoves(2);
            if (capturesave.Count > 0)
            {
                capturesavemovescount++;
                return capturesave.ElementAt(myRandom.Next(0, capturesave.Count)).Key;
            }
            if (savemoves1.Count > 0)
            {
                savemovescount++;
                return savemoves1.ElementAt(myRandom.Next(0, savemoves1.Count)).Key;
            }
            getCaptureMoves(2);
            if (capturemoves1.Count > 0)
            {
                capturemovescount++;
                return capturemoves1.ElementAt(myRandom.Next(0, capturemoves1.Count)).Key;
            }
            getSaveMoves(3);
            if (capturesave.Count > 0)
            {
                capturesavemovescount++;
                return capturesave.ElementAt(myRandom.Next(0, capturesave.Count)).Key;
            }
            if (savemoves1.Count > 0)
            {
                savemovescount++;
                return savemoves1.ElementAt(myRandom.Next(0, savemoves1.Count)).Key;
            }
            // savemoves1 is empty here, because getSaveMoves(3) just cleared it and produced
            // nothing; getConnectMoves only adds to it.
            getConnectMoves();
            if (savemoves1.Count > 0)
            {
                savemovescount++;
                return savemoves1.ElementAt(myRandom.Next(0, savemoves1.Count)).Key;
            }
            getCaptureMoves(3);
            if (capturemoves1.Count > 0)
            {
                capturemovescount++;
                return capturemoves1.ElementAt(myRandom.Next(0, capturemoves1.Count)).Key;
            }
            return -1;
        }

        // when last move cut own group study the distance of the two group, if one lib can get both => play there
        // when only one neighbor, try to connect to its own neighbors
        private void getConnectMoves()
        {
            // neighborgroups holds the stone groups next to the last move other than its own group;
            // emptyneighbors holds the empty points next to it.
            List<int> neighborgroups = new List<int>();
            // Groups touching the last stone, other than its own, have the other colour, since
            // place merges same-colour neighbours; in a playout that is the side now to move.
            List<int> emptyneighbors = new List<int>();
            // play in between to connect
            foreach (int negipos in Group.getNeighbors(lastMove, myboardsize).Keys)
            {
                if (!myGroupPosition.ContainsKey(negipos))
                {
                    emptyneighbors.Add(negipos);
                }
                else
                {
                    if (myGroupPosition[negipos] != lastGroup.myposition)
                    {
                        if (neighborgroups.Count == 0 || !neighborgroups.Contains(myGroupPosition[negipos]))
                        {
                            neighborgroups.Add(myGroupPosition[negipos]);
                        }
                    }
                }
            }
            // try connect
            if (neighborgroups.Count == 2 && emptyneighbors.Count > 0)
            {
                // Three passes, each run only when the one before found nothing. First, the last
                // stone's empty neighbours that are liberties of both groups; then any common
                // liberty of the two groups; then an empty neighbour that is, or touches, a
                // liberty of each group. Every candidate must be legal and report more than one
                // liberty.
                foreach (int pos in emptyneighbors)
                {
                    if (myGroup[neighborgroups[1]].myLibs.ContainsKey(pos) && myGroup[neighborgroups[0]].myLibs.ContainsKey(pos))
                    {
                        if (checkPositionAsMove(mytoMove, pos))
                        {
                            if (Group.getLibertyCount_full(pos, this, 1) > 1)
                            {
                                savemoves1[pos] = pos;
                            }
                        }
                    }
                }
                if (savemoves1.Count == 0)
                {
                    // try to find a common lib (without lib-test) and play it
                    foreach (int pos in myGroup[neighborgroups[1]].myLibs.Keys)
                    {
                        if (myGroup[neighborgroups[0]].myLibs.ContainsKey(pos))
                        {
                            if (checkPositionAsMove(mytoMove, pos))
                            {
                                if (Group.getLibertyCount_full(pos, this, 1) > 1)
                                {
                                    savemoves1[pos] = pos;
                                }
                            }
                        }
                    }
                }
                if (savemoves1.Count == 0) // oh well, lets be generous :D
                {
                    foreach (int pos in emptyneighbors)
                    {
                        foreach (int posnei in Group.getNeighbors(pos, myboardsize).Keys)
                        {
                            if (myGroup[neighborgroups[1]].myLibs.ContainsKey(posnei) || myGroup[neighborgroups[1]].myLibs.ContainsKey(pos))
                            {
                                if (myGroup[neighborgroups[0]].myLibs.ContainsKey(posnei) || myGroup[neighborgroups[0]].myLibs.ContainsKey(pos))
                                {
                                    if (checkPositionAsMove(mytoMove, pos))
                                    {
                                        if (Group.getLibertyCount_full(pos, this, 1) > 1)
                                        {
                                            savemoves1[pos] = pos;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // With one neighbouring group, the empty neighbours of the last stone are searched for
            // another own group next to them. A liberty of the neighbouring group qualifies if it
            // is also a liberty of that other group, or if at least two of its neighbours are.
            if (savemoves1.Count == 0 && neighborgroups.Count == 1 && emptyneighbors.Count > 0)
            {
                // play next to another group's lib
                foreach (int negipos in emptyneighbors)
                {
                    foreach (int negineg in Group.getNeighbors(negipos, myboardsize).Keys)
                    {
                        if (myGroupPosition.ContainsKey(negineg) && myGroupPosition[negineg] != neighborgroups[0] && myGroup[myGroupPosition[negineg]].myColor == mytoMove)
                        {
                            foreach (int grouplib in myGroup[neighborgroups[0]].myLibs.Keys)
                            {
                                if (myGroup[myGroupPosition[negineg]].myLibs.ContainsKey(grouplib))
                                {
                                    if (checkPositionAsMove(mytoMove, grouplib))
                                    {
                                        if (Group.getLibertyCount_full(grouplib, this, 1) > 1)
                                        {
                                            savemoves1[grouplib] = grouplib;
                                        }
                                    }
                                }
                                int neicount = 0;
                                foreach (int helppos in Group.getNeighbors(grouplib, myboardsize).Keys)
                                {
                                    if (myGroup[myGroupPosition[negineg]].myLibs.ContainsKey(helppos))
                                    {
                                        neicount++;
                                    }
                                }
                                if (neicount > 1)
                                {
                                    if (checkPositionAsMove(mytoMove, grouplib))
                                    {
                                        if (Group.getLibertyCount_full(grouplib, this, 1) > 1)
                                        {
                                            savemoves1[grouplib] = grouplib;
                                        }
                                    }

                                }
                            }

                        }
                    }


                }
            }
            // Last fallback: the empty neighbour itself is played when some stone of the
            // neighbouring group is adjacent or diagonal to it (squared distance under 3) and
            // within squared distance 8 of the other group's stone.
            if (savemoves1.Count == 0 && neighborgroups.Count == 1 && emptyneighbors.Count > 0)
            {
                // play next to another group's lib
                foreach (int negipos in emptyneighbors)
                {
                    foreach (int negineg in Group.getNeighbors(negipos, myboardsize).Keys)
                    {
                        if (myGroupPosition.ContainsKey(negineg) && myGroupPosition[negineg] != neighborgroups[0] && myGroup[myGroupPosition[negineg]].myColor == mytoMove)
                        {
                            if (checkPositionAsMove(mytoMove, negipos))
                            {
                                if (Group.getLibertyCount_full(negipos, this, 1) > 1)
                                {
                                    foreach (int groupfield in myGroup[neighborgroups[0]].myFields.Keys)
                                    {
                                        if (getdistance_int(groupfield, negineg) < 9 && getdistance_int(groupfield, negipos) < 3)
                                        {
                                            savemoves1[negipos] = negipos;
                                            break;
                                        }
                                    }
                                }

                            }
                        }
                    }


                }
            }
        }

        /// <summary>
        /// A random tree top move is tried first on 4 draws in 10. Otherwise random free points are
        /// drawn from a copy, and illegal points and points ispotentialeye accepts are removed.
        /// While the tree and board histories together hold at most half the points (40 on 9x9), a
        /// legal first-line pick is skipped without removal, up to limit + 1 times. limit is 5, or
        /// the number of free points if that is smaller. Returns -1 when no point is left.
        /// </summary>
        private int getRandomMove()
        {
            int rndmove;
            if (Tree.myTopMoves.Count > 0 && myRandom.Next(0, 10) < 4)
            {
                rndmove = Tree.myTopMoves[myRandom.Next(0, Tree.myTopMoves.Count)];
                if (myEmptyFields.Contains(rndmove) && checkPositionAsMove(mytoMove, rndmove))
                {
                    return rndmove;
                }
            }
            theList.Clear();
            theList.AddRange(myEmptyFields);

            int returnpos = -1;
            int step = 0;
            int limit = 5;
            if (theList.Count < limit)
            {
                limit = theList.Count;
            }

            while (theList.Count > 0)
            {
                int cGuess = theList[myRandom.Next(0, theList.Count)];
                // ispotentialeye runs only for legal points, and it updates the surrounding
                // groups' potential eyes as a side effect.
                if (checkPositionAsMove(mytoMove, cGuess) && !ispotentialeye(cGuess))
                {
                    if (step <= limit && isfirstline(cGuess) && Tree.myMoveHistory.Count + mymovehistory.Count <= myboardsize * myboardsize / 2)
                    {
                        step++;
                        continue; // play with first line moves on early
                    }
                    if (step <= limit)
                    {
                        // Counts the picks made before the first-line skip budget ran out.
                        noselfatarirandmovescount++;
                    }
                    returnpos = cGuess;
                    break;
                }
                theList.Remove(cGuess);
            }

            return returnpos;
        }

        /// <summary>
        /// Buckets the groups next to the last move that have fewer than 4 liberties by their
        /// liberty count, each group once. The last mover's own group is included; getSaveMoves
        /// later keeps only groups of the side to move.
        /// </summary>
        private void createownAround()
        {
            ownAroundLastGroup.Clear();
            foreach (int negipos in Group.getNeighbors(lastMove, myboardsize).Keys)
            {
                if (!myGroupPosition.ContainsKey(negipos))
                {
                    continue;
                }
                int numberoflibsofnei = myGroup[myGroupPosition[negipos]].myLibs.Count;
                if (numberoflibsofnei < 4) {
                    if (!ownAroundLastGroup.ContainsKey(numberoflibsofnei))
                    {
                        ownAroundLastGroup[numberoflibsofnei] = new List<int>();
                    }
                    if (!ownAroundLastGroup[numberoflibsofnei].Contains(myGroupPosition[negipos]))
                    {
                        ownAroundLastGroup[numberoflibsofnei].Add(myGroupPosition[negipos]);
                    }
                }

            }
        }

        /// <summary>
        /// Looks for counter-captures. Each group touching the last group is looked at once; it
        /// must have at most 3 liberties and fewer than two eyes. It is passed over when it has at
        /// least as many liberties as the last group while the last group has fewer than two eyes.
        /// The enemy groups around it, other than the last group, with no more liberties than it
        /// and fewer than two eyes become targets. Each liberty of a target is scored by the
        /// liberties reported after playing there, and a point reached twice adds both scores.
        /// </summary>
        private void geturgentMoves()
        {
            capturesave.Clear();
            int maxlib = 0;
            //urgent target own other group
            List<int> checked1 = new List<int>();
            foreach (int negipos in lastGroup.myNeighbors.Keys)
            {
                if (lastGroup.myLibs.ContainsKey(negipos))
                {
                    continue;
                }
                if (checked1.Contains(myGroupPosition[negipos]))
                {
                    continue;
                }
                checked1.Add(myGroupPosition[negipos]);
                Group posiblecapturegroup = myGroup[myGroupPosition[negipos]];
                if (posiblecapturegroup.myLibs.Count <= 3 && posiblecapturegroup.myEyes.Count < 2)
                {
                    if (posiblecapturegroup.myLibs.Count >= lastGroup.myLibs.Count && lastGroup.myEyes.Count < 2)
                    {
                        continue;
                    }
                    foreach (int negineg in posiblecapturegroup.myNeighbors.Keys)
                    {
                        if (myGroup[myGroupPosition[negipos]].myLibs.ContainsKey(negineg))
                        {
                            continue;
                        }
                        if (myGroupPosition[negineg] == lastGroup.myposition)
                        {
                            continue;
                        }
                        Group capturegroup = myGroup[myGroupPosition[negineg]];
                        if (capturegroup.myLibs.Count <= myGroup[myGroupPosition[negipos]].myLibs.Count)
                        {
                            if (capturegroup.myEyes.Count >= 2) // kill group with two eyes is tricky
                            {
                                continue;
                            }
                            foreach (int neinei in capturegroup.myLibs.Keys)
                            {
                                int cap = Group.getLibertyCount_full(neinei, this, capturegroup.myLibs.Count - 1);
                                // A point enters only if its score exceeds the target's liberties
                                // minus one and reaches the best score so far; earlier entries
                                // stay when the best score rises.
                                if (cap >= maxlib && cap > capturegroup.myLibs.Count - 1)
                                {
                                    maxlib = cap;
                                    if (capturesave.ContainsKey(neinei))
                                    {
                                        capturesave[neinei] = capturesave[neinei] + cap;
                                    }
                                    else
                                    {
                                        capturesave[neinei] = cap;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Targets the last group when it has exactly libs liberties and fewer than two eyes. Each
        /// legal liberty is kept if the liberties reported after playing it reach the best so far
        /// and either exceed libs - 1 or the last group is in atari. In atari any legal liberty
        /// qualifies, since playing it captures. The filter at the end keeps the best.
        /// </summary>
        private void getCaptureMoves(int libs)
        {
            capturemoves1.Clear();
            if (lastMove < 0)
            {
                return;
            }
            int maxlib = 0;
            if (lastGroup.myLibs.Count == libs && lastGroup.myEyes.Count < 2)
            {
                bool run = false;
                // At two liberties checkladder decides whether to treat the group as a ladder. In
                // that case the stored value becomes Group.getLibertyCount at the point and maxlib
                // is never raised, so the final filter keeps every candidate.
                if (libs == 2 && checkladder())
                {
                    run = true;
                }
                foreach (int neighbor in lastGroup.myLibs.Keys)
                {
                    if (lastGroup.myFields.Count > 0 || run)
                    { // not for eyes and seki
                        int capture = Group.getLibertyCount_full(neighbor, this, libs - 1);
                        if (capture >= maxlib)
                        {
                            if (capture > libs - 1 || lastGroup.myLibs.Count == 1)
                            {
                                if (checkPositionAsMove(mytoMove, neighbor))
                                {
                                    capturemoves1[neighbor] = capture;
                                    if (libs == 2 && run != false)
                                    {
                                        capturemoves1[neighbor] = Group.getLibertyCount(neighbor, this);
                                    }
                                    else
                                    {
                                        maxlib = capture;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            filterMaxLiberties(capturemoves1, maxlib);
        }

        /// <summary>
        /// Returns false when getx or gety of the last move is below 3. Otherwise lib1 must be the
        /// liberty where Group.getLibertyCount reports 3 and lib2 the one reporting 2, and the last
        /// point must report 2. progression = lib1 + lib2 - 2*lastMove is a diagonal step: on
        /// 19x19, last move 100 with liberties 101 and 81 gives -18, one row up and one column
        /// right. Opposite liberties such as 99 and 101 give 0 and false.
        /// </summary>
        private bool checkladder()
        {
            if (this.getx(lastMove) < 3 || this.gety(lastMove) < 3)
            {
                return false;
            }
            int lib1;
            int lib2 = lastGroup.myLibs.FirstOrDefault().Key;
            int liberties = Group.getLibertyCount(lib2, this);
            if (liberties == 3)
            {
                lib1 = lastGroup.myLibs.FirstOrDefault().Key;
                lib2 = lastGroup.myLibs.ElementAt(1).Key;
                if (Group.getLibertyCount(lib2, this) != 2)
                {
                    return false;
                }
            }
            else
            {
                lib1 = lastGroup.myLibs.ElementAt(1).Key;
                if (liberties != 2 || Group.getLibertyCount(lib1, this) != 3)
                {
                    return false;
                }

            }

            int progression = lib2 + lib1 - 2 * lastMove;
            if (progression == 0)
            {
                return false;
            }
            if (Group.getLibertyCount(lastMove, this) != 2)
            {
                return false;
            }
            List<int> check = new List<int>();
            check.Add(lib1);
            check.Add(lib2);
            // Besides both liberties, the point two steps from the last move towards lib2 and the
            // point one diagonal step ahead are checked. At each step along the diagonal, until
            // within one line of an edge, the first stone with more than 2 liberties decides: the
            // side to move's gives true, the other side's false. Reaching the edge gives true.
            check.Add(lastMove + 2 * (lib2 - lastMove));
            check.Add(lastMove + progression);
            for (int i = 1; this.getx(lastMove + i * progression) > 1 && this.gety(lastMove + i * progression) > 1; i++)
            {
                foreach (int pos in check)
                {
                    if (myGroupPosition.ContainsKey(pos + i * progression))
                    {
                        if (myGroup[myGroupPosition[pos + i * progression]].myLibs.Count > 2)
                        {
                            if (myGroup[myGroupPosition[pos + i * progression]].myColor == mytoMove)
                            {
                                return true;
                            }
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Finds hane and blocking answers to the last move when its group has at most 4 liberties
        /// and is not in atari. A single last stone with at least 3 liberties, or on the edge, is
        /// matched against the nearby groups that Group.getNeighbors_rad_no_cache reports.
        /// Otherwise, or if that finds nothing, points next to the last group that raise the side
        /// to move's liberties are collected. Candidates are scored by reported liberties and
        /// filtered to the best.
        /// </summary>
        private void getHaneMoves()
        {
            hanemoves.Clear();
            if (lastMove < 0)
            {
                return;
            }
            if (lastGroup.myLibs.Count > 4)
            {
                return;
            }
            int lgmaxlib = lastGroup.getLibertyCount(this);
            // maxlib starts one below the last group's liberties and rises with each accepted
            // candidate.
            int maxlib = lgmaxlib - 1;

            if (lgmaxlib > 1)
            {
                int cutpos = -1;
                if (lastGroup.myFields.Count == 1) //cutting one stone bamboo joint
                {
                    if (lastGroup.myLibs.Count >= 3 || getx(lastGroup.myposition) == 0 || gety(lastGroup.myposition) == 0)
                    {
                        Dictionary<int, int> hashaneonestone = Group.getNeighbors_rad_no_cache(lastGroup.myposition, this, 1);

                        // With exactly one nearby group, that group must belong to the side to
                        // move and have fewer than two eyes and more than one liberty. A candidate
                        // must be legal and either border that group or be a liberty of the last
                        // stone. It is accepted when it is a liberty of that group but touches
                        // none of its liberties, or when it touches one of its liberties without
                        // being one.
                        if (hashaneonestone.Count == 1)
                        { // bamboo and hane on one stone
                            Group hasone = myGroup[hashaneonestone.FirstOrDefault().Value];
                            if (hasone.myColor == mytoMove && hasone.myEyes.Count < 2 && hasone.myLibs.Count > 1)
                            {
                                foreach (int threepos in Group.getNeighbors_Fields_rad(lastGroup.myposition, this, 1).Keys)
                                { //1 for normal hane, 2 for hane with cut
                                    if (hasone.myNeighbors.ContainsKey(threepos) || lastGroup.myLibs.ContainsKey(threepos))
                                    {
                                        if (checkPositionAsMove(mytoMove, threepos))
                                        {
                                            bool noLibInOne = true;
                                            //three subfield are allright
                                            cutpos = hashaneonestone.FirstOrDefault().Key;
                                            foreach (int onelib in Group.getNeighbors(threepos, myboardsize).Keys)
                                            {
                                                if (hasone.myLibs.ContainsKey(onelib))
                                                {
                                                    noLibInOne = false;
                                                    break;
                                                }
                                            }
                                            if ((noLibInOne && hasone.myLibs.ContainsKey(threepos)) || (!noLibInOne && !hasone.myLibs.ContainsKey(threepos)))
                                            {
                                                // lib count, no eye
                                                int resultLibs = Group.getLibertyCount_full(threepos, this, lgmaxlib - 1);
                                                if (resultLibs >= maxlib)
                                                {
                                                    //bridging threat for empty triangles
                                                    if ((gety(lastMove) == 2 && getx(lastMove) >= 2 && getx(lastMove) < 4 || getx(lastMove) == 2 && gety(lastMove) >= 2 && gety(lastMove) < 4))
                                                    {
                                                        // Near a corner the last move is on the third line
                                                        // (distance 2) with the other coordinate 2 or 3. If
                                                        // the nearby group is a single third-line stone next
                                                        // to it, the second-line point between the last move
                                                        // and the edge replaces all other candidates and
                                                        // ends the search.
                                                        if (hasone.myNeighbors.ContainsKey(lastMove) && hasone.myFields.Count == 1)
                                                        {
                                                            if (getx(hasone.myposition) == 2 || gety(hasone.myposition) == 2)
                                                            {
                                                                if ((gety(lastMove) == 2 && gety(threepos) == 1 && getx(lastMove) == getx(threepos) || getx(lastMove) == 2 && getx(threepos) == 1 && gety(lastMove) == gety(threepos)))
                                                                { // only for first line
                                                                    hanemoves.Clear();
                                                                    hanemoves[threepos] = resultLibs;
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    maxlib = resultLibs;
                                                    hanemoves[threepos] = resultLibs;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // With two nearby entries in different groups, at least one of them the
                        // side to move's, each legal liberty of the group named his that is also a
                        // liberty of my or of the last stone is added with its reported liberties.
                        if (hashaneonestone.Count == 2)
                        {
                            Group my;
                            Group his;
                            if (myGroup[hashaneonestone.FirstOrDefault().Value].myColor != mytoMove)
                            {
                                his = myGroup[hashaneonestone.ElementAt(1).Value];
                                my = myGroup[hashaneonestone.FirstOrDefault().Value];
                            }
                            else
                            {
                                my = myGroup[hashaneonestone.ElementAt(1).Value];
                                his = myGroup[hashaneonestone.FirstOrDefault().Value];
                            }
                            if (his.myposition != my.myposition) //two groups seperated from last stone by one space
                            {
                                if (his.myColor == mytoMove || my.myColor == mytoMove)
                                { //not both enemies (supporting)
                                    foreach (int likelylib in his.myLibs.Keys)
                                    {
                                        if (my.myLibs.ContainsKey(likelylib) || lastGroup.myLibs.ContainsKey(likelylib))
                                        {
                                            if (checkPositionAsMove(mytoMove, likelylib))
                                            {
                                                hanemoves.Add(likelylib, Group.getLibertyCount_full(likelylib, this, maxlib));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                if (hanemoves.Count == 0 && lastGroup.myLibs.Count < 5) //more than 4 is pretty useless
                {
                    // newares collects the last group's empty neighbours, and samecolorneis the
                    // neighbouring groups of the side to move with fewer than two eyes and more
                    // than one liberty; cutpos ends as the last such stone point found.
                    List<int> samecolorneis = new List<int>();
                    List<int> newares = new List<int>();
                    foreach (int neighbor in lastGroup.myNeighbors.Keys)
                    {
                        if (!myGroupPosition.ContainsKey(neighbor))
                        {
                            newares.Add(neighbor);
                            continue;
                        }
                        Group negroup = myGroup[myGroupPosition[neighbor]];
                        if (negroup.myColor == mytoMove && negroup.myEyes.Count < 2 && negroup.myLibs.Count > 1)
                        {
                            if (!samecolorneis.Contains(negroup.myposition))
                            {
                                samecolorneis.Add(myGroupPosition[neighbor]);
                            }
                            cutpos = neighbor;
                        }
                    }
                    if (newares.Count > 0 && samecolorneis.Count > 0)
                    {
                        //find larger libs around myself
                        bool hasdone = false;
                        foreach (int same in samecolorneis)
                        {
                            // For an own group with fewer liberties than the last group, a liberty
                            // of it is kept when the reported liberties after playing there reach
                            // the last group's count plus one, Group.getLibertyCount at that point
                            // is 1, and an opponent stone touches it.
                            if (myGroup[same].myLibs.Count <= lastGroup.myLibs.Count - 1)
                            {
                                hasdone = true;
                                foreach (int larger in myGroup[same].myLibs.Keys)
                                {
                                    //is that a real hane?
                                    int newlibs = Group.getLibertyCount_full(larger, this, lastGroup.myLibs.Count + 1);
                                    if (newlibs >= lastGroup.myLibs.Count + 1)
                                    {
                                        bool genuinekill = false;
                                        if (Group.getLibertyCount(larger, this) == 1) //other group gets killed
                                        { // check for genuine kill

                                            foreach (int emptyn in Group.getNeighbors(larger, myboardsize).Keys)
                                            {
                                                if (myGroupPosition.ContainsKey(emptyn))
                                                {
                                                    if (myGroup[myGroupPosition[emptyn]].myColor != mytoMove)
                                                    {
                                                        genuinekill = true;
                                                        break;
                                                    }
                                                }
                                            }

                                        }
                                        if (genuinekill)
                                        {
                                            maxlib = newlibs;
                                            hanemoves[larger] = newlibs;
                                        }
                                    }
                                }
                            }
                        }
                        if (hanemoves.Count == 0)
                        {
                            // If such a weaker own group was examined and gave nothing, no plain
                            // hane is tried.
                            if (hasdone)
                            {
                                return; //not underneath any big groups
                            }
                        }

                        if (maxlib < lastGroup.myLibs.Count - 1)
                        {
                            maxlib = lastGroup.myLibs.Count - 1;
                        }
                        foreach (int sp in newares)
                        {
                            // Points exactly two steps in a straight line from cutpos are skipped:
                            // on 9x9 with cutpos 10, points 12 and 28 differ from it by 2 and 18.
                            if (Math.Abs(sp - cutpos) == 2 || Math.Abs(sp - cutpos) == 2 * myboardsize)
                            { // bamboo
                                continue;
                            }
                            if (!checkPositionAsMove(mytoMove, sp))
                            {
                                continue;
                            }
                            // A free neighbour qualifies when its reported liberties exceed the
                            // last group's count minus one and reach the best so far, which then
                            // rises to match.
                            int newlibs = Group.getLibertyCount_full(sp, this, maxlib); // hane is 4, normal 3
                            if (newlibs <= lastGroup.myLibs.Count - 1 || newlibs < maxlib)
                            {
                                continue;
                            }
                            maxlib = newlibs;
                            hanemoves[sp] = newlibs;
                        }
                    }
                }
            }
            filterMaxLiberties(hanemoves, maxlib);
        }

        /// <summary>
        /// When there is more than one candidate, removes those valued below maxlib; a lone
        /// candidate always stays. The keys are copied with ToList first, so entries can be removed
        /// during the loop. {30:2, 31:4} with maxlib 4 leaves {31:4}.
        /// </summary>
        private void filterMaxLiberties(Dictionary<int, int> theList, int maxlib)
        {
            if (theList.Count > 1)
            {
                foreach (int theMove in theList.Keys.ToList())
                {
                    if (theList[theMove] < maxlib)
                    {
                        theList.Remove(theMove);
                        randmovescount++;
                    }
                }
            }
        }

        /// <summary>
        /// Saving moves for own groups next to the last move that have exactly reqlibs liberties,
        /// taken from the buckets built by createownAround. Capturing answers in capturesave take
        /// precedence, so savemoves1 is only filtered when there are none.
        /// </summary>
        private void getSaveMoves(int reqlibs)
        {
            savemoves1.Clear();
            capturesave.Clear();
            if (lastMove < 0)
            {
                return;
            }
            int maxlib = 0;
            List<int> imChecked = new List<int>();
            if (!ownAroundLastGroup.ContainsKey(reqlibs))
            {
                return;
            }
            foreach (int plpos in ownAroundLastGroup[reqlibs])
            {
                Group pl = myGroup[myGroupPosition[plpos]];
                if (pl.myColor == mytoMove && pl.myLibs.Count == reqlibs)
                { // group really required so many libs or more
                    savemoveForGroupWithLibs(pl, reqlibs, reqlibs, maxlib);
                }
            }

            filterMaxLiberties(capturesave, maxlib);
            if (capturesave.Count > 0)
            {
                return;
            }
            filterMaxLiberties(savemoves1, maxlib);
        }

        /// <summary>
        /// Skips groups with two eyes. First it tries to capture: each enemy group touching cGroup
        /// with no more liberties than cGroup offers its liberties. One is kept when it is legal
        /// and the liberties reported after the move exceed that group's count minus one and reach
        /// the best so far. If any capture exists, extensions are not looked at. Otherwise each
        /// legal own liberty is kept when it reports more than howmany + 1 liberties (at least 3
        /// for a group in atari) and reaches the best so far.
        /// </summary>
        private void savemoveForGroupWithLibs(Group cGroup, int libs, int howmany, int maxlib)
        {
            if (cGroup.myEyes.Count > 1)
            {
                return;
            }
            foreach (int negi in cGroup.myNeighbors.Keys)
            {
                if (cGroup.myLibs.ContainsKey(negi))
                {
                    continue;
                }
                Group nei = myGroup[myGroupPosition[negi]];
                if (nei.myLibs.Count <= cGroup.myLibs.Count)
                {
                    foreach (int neilibs in nei.myLibs.Keys)
                    {
                        int newlibs = Group.getLibertyCount_full(neilibs, this, nei.myLibs.Count - 1);
                        if (newlibs >= maxlib && newlibs > nei.myLibs.Count - 1)
                        {
                            if (checkPositionAsMove(mytoMove, neilibs))
                            {
                                maxlib = newlibs;
                                capturesave[neilibs] = newlibs;
                            }
                        }
                    }
                }
            }
            if (capturesave.Count > 0)
            {
                return;
            }
            foreach (int poss in cGroup.myLibs.Keys)
            {
                if (checkPositionAsMove(mytoMove, poss))
                {
                    int newlibs = Group.getLibertyCount_full(poss, this, howmany + 1);
                    if (newlibs >= maxlib && newlibs > howmany+1)
                    {
                        maxlib = newlibs;
                        savemoves1[poss] = newlibs;
                    }
                    else if (newlibs == 1) // atari back in corner
                    {
                        // A point that reports a single liberty leads instead to other own groups
                        // touching it; their legal liberties that report more than 2 are added.
                        foreach (int nei in Group.getNeighbors(poss, myboardsize).Keys)
                        {
                            if (myGroupPosition.ContainsKey(nei) && myGroup[myGroupPosition[nei]].myColor == mytoMove && myGroup[myGroupPosition[nei]].myposition != cGroup.myposition)
                            {
                                foreach (int ggroup in myGroup[myGroupPosition[nei]].myLibs.Keys)
                                {
                                    if (Group.getLibertyCount_full(ggroup, this, 2) > 2 && checkPositionAsMove(mytoMove, ggroup))
                                    {
                                        savemoves1[ggroup] = Group.getLibertyCount_full(ggroup, this, 2);
                                    }
                                }
                            }
                        }

                    }
                }
            }
            
        }

        #endregion playout
        #region helppla

        /// <summary>
        /// Distance 0 from an edge in either direction, as getx and gety compute it: on 9x9, point
        /// 8 (column 8) is on the first line, while the centre point 40 is not.
        /// </summary>
        public bool isfirstline(int pos)
        {
            int xIndex = myboardsize / 2 - Math.Abs(pos % myboardsize - myboardsize / 2);
            int yIndex = myboardsize / 2 - Math.Abs(pos / myboardsize - myboardsize / 2);
            if (xIndex == 0 || yIndex == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Distance exactly 1 from an edge in either direction.
        /// </summary>
        private bool issecondline(int pos)
        {
            if (getx(pos) == 1 || gety(pos) == 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True for any point off the second line, and for second-line points that report at least
        /// 3 liberties. A cramped second-line point is true only when an adjacent opponent group
        /// has no more liberties than the point reports, with that group's liberty count as the
        /// limit.
        /// </summary>
        private bool isgoodsecondline(int pos)
        {
            if (issecondline(pos) && Group.getLibertyCount_full(pos, this, 2) < 3)
            {
                foreach (int nei in Group.getNeighbors(pos, myboardsize).Keys)
                {
                    if (myGroupPosition.ContainsKey(nei) && myGroup[myGroupPosition[nei]].myColor != mytoMove && myGroup[myGroupPosition[nei]].myLibs.Count <= Group.getLibertyCount_full(pos, this, myGroup[myGroupPosition[nei]].myLibs.Count))
                    {
                        return true;
                    }

                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fills the static neis (own neighbouring point to group key) and freeneis (empty
        /// neighbours). True when two neighbours belong to the same own group, when a free
        /// neighbour is a liberty of any neighbouring own group, or when there are exactly two own
        /// neighbours and the fourth corner of their square is empty.
        /// </summary>
        public bool isEmptyTriangle(int pos)
        {
            neis.Clear();
            freeneis.Clear();
            bool empty = false;
            foreach (int nei in Group.getNeighbors(pos, myboardsize).Keys)
            {
                if (!myGroupPosition.ContainsKey(nei))
                {
                    freeneis.Add(nei);
                    continue;
                }
                if (myGroup[myGroupPosition[nei]].myColor == mytoMove)
                {
                    if (neis.Values.Contains(myGroup[myGroupPosition[nei]].myposition))
                    {
                        return true;
                    }
                    neis[nei] = myGroup[myGroupPosition[nei]].myposition;
                }
            }
            if (neis.Count > 0)
            {
                foreach (int free in freeneis)
                {
                    foreach (int nei in neis.Values)
                    {
                        if (myGroup[nei].myLibs.ContainsKey(free))
                        {
                            empty = true;
                            break;
                        }
                    }
                    if (empty)
                    {
                        break;
                    }
                }
            }
            if (neis.Count == 2)
            {
                // midpos is the sum of the two neighbours minus pos. On 9x9, pos 10 with
                // neighbours 1 and 11 gives 2, the diagonal point; opposite neighbours 1 and 19
                // give 10, pos itself, and are skipped.
                int midpos = -pos;
                foreach (int neipos in neis.Keys)
                {
                    midpos += neipos;
                }
                if (midpos != pos && !myGroupPosition.ContainsKey(midpos))
                {
                    return true;
                }
            }
            return empty;
        }

        /// <summary>
        /// True when every neighbour is a stone of the side to move and, among the groups
        /// Group.getNeighbors_rad_no_cache reports around pos, at most one belongs to the opponent,
        /// or none at all on the first line. A true result adds pos to each surrounding group's
        /// mypotEye; any false result removes it from the groups collected so far.
        /// </summary>
        private bool ispotentialeye(int pos)
        {
            List<int> checkedgroups = new List<int>();
            foreach (int nei in Group.getNeighbors(pos, myboardsize).Keys)
            {
                if (!myGroupPosition.ContainsKey(nei))
                {
                    if (checkedgroups.Count > 0)
                    {
                        removeFromPotential(pos, checkedgroups);
                    }
                    return false;
                }
                if (myGroup[myGroupPosition[nei]].myColor != mytoMove)
                {
                    if (checkedgroups.Count > 0)
                    {
                        removeFromPotential(pos, checkedgroups);
                    }
                    return false;
                }
                if (!checkedgroups.Contains(myGroupPosition[nei]))
                {
                    checkedgroups.Add(myGroupPosition[nei]);
                }
            }
            int opponentneirad1 = 0;
            foreach (int oppneig in Group.getNeighbors_rad_no_cache(pos, this, 1).Values)
            {
                if (myGroup[oppneig].myColor != mytoMove)
                {
                    opponentneirad1++;
                    if (opponentneirad1 > 1 || isfirstline(pos))
                    {
                        removeFromPotential(pos, checkedgroups);
                        return false;
                    }
                }
            }


            foreach (int checkit in checkedgroups)
            {
                if (!myGroup[checkit].mypotEye.ContainsKey(pos))
                {
                    myGroup[checkit].mypotEye[pos] = pos;
                }
            }
            return true;
        }

        /// <summary>
        /// Takes pos out of the potential eyes of each listed group.
        /// </summary>
        private void removeFromPotential(int pos, List<int> m)
        {
            foreach (int checkit in m)
            {
                if (myGroup[checkit].mypotEye.ContainsKey(pos))
                {
                    myGroup[checkit].mypotEye.Remove(pos);
                }
            }
        }

        //select empty groups to build liberties
        private bool isSelfAtatri(int pos)
        {
            // No longer applies once more than two thirds of the points have been played; that is
            // 54 on 9x9, since 81/3*2 is computed in integers. For a point reporting one liberty,
            // the result is true once the point plus the group sizes counted per touching own
            // stone exceed 5. Otherwise, when the point touches an own group, it is true if the
            // opponent groups next to it score more than 9, counting 5 per eye, 2 per potential
            // eye and liberties minus one.
            if (mymovehistory.Count > myboardsize * myboardsize / 3 * 2)
            {
                return false;
            }
            if (Group.getLibertyCount_full(pos, this, 1) == 1)
            {
                //find own group if exists
                neis.Clear();
                Group posgroup = null;
                int neicount = 1;
                foreach (int neipos in Group.getNeighbors(pos, myboardsize).Keys)
                {
                    if (myGroupPosition.ContainsKey(neipos))
                    {
                        if (myGroup[myGroupPosition[neipos]].myColor == mytoMove)
                        {
                            posgroup = myGroup[myGroupPosition[neipos]];
                            neicount += myGroup[myGroupPosition[neipos]].myFields.Count;
                            if (neicount > 5)
                            { //to long to recheck all
                                return true;
                            }
                        }
                        else
                        {
                            neis[myGroupPosition[neipos]] = myGroupPosition[neipos];
                        }
                    }
                }
                if (posgroup != null)//count eyes & potentialeyes in opponent neighbors
                {
                    int neislibscount = 0;
                    foreach (int neigroup in neis.Keys)
                    {
                        neislibscount += myGroup[neigroup].myEyes.Count * 5;
                        neislibscount += myGroup[neigroup].mypotEye.Count * 2;
                        neislibscount += myGroup[neigroup].myLibs.Count - 1;
                        if (neislibscount > 9) //playing in atari may be nice :D
                        { //to long to recheck all
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// No longer applies after a third of the points have been played. An adjacent opponent
        /// stone gives false, and so does an adjacent own group that touches a stone whose group
        /// has at most one liberty more than it. Otherwise the result is true only if pos touches
        /// at least one stone; nothingaround is set when a stone is found.
        /// </summary>
        private bool isOverconcentrated(int pos)
        {
            if (mymovehistory.Count > myboardsize * myboardsize / 3)
            {
                return false;
            }
            bool nothingaround = false;
            foreach (int nei in Group.getNeighbors(pos, myboardsize).Keys)
            {
                if (myGroupPosition.ContainsKey(nei))
                {
                    nothingaround = true;
                    if (myGroup[myGroupPosition[nei]].myColor != mytoMove)
                    {
                        return false; // don't block opponent
                    }
                    foreach (int neinei in myGroup[myGroupPosition[nei]].myNeighbors.Keys)
                    {
                        if (myGroupPosition.ContainsKey(neinei) && myGroup[myGroupPosition[neinei]].myLibs.Count <= myGroup[myGroupPosition[nei]].myLibs.Count + 1)
                        {
                            return false; // could save this group, not this crowded
                        }
                    }
                }
            }
            if (nothingaround)
            {
                return true;
            }
            return false;

        }

        /// <summary>
        /// Returns false for every point.
        /// </summary>
        private bool isSekiLib(int pos)
        {
            return false;
        }
        #endregion
    }
}
