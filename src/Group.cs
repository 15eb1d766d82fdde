/*
 * Tracks a connected chain of same-coloured stones on a Go-style board, where points are row-major
 * integers. The chain's stones, adjacent points, liberties, potential eyes and eyes are held in
 * dictionaries used as sets, with each key equal to its value. Groups register themselves in the
 * Board's position-to-group map and group table: addField and merge write the group's key for each
 * stone, while killed and dispose remove it again. Liberty counts, eye detection and capture all
 * read neighbours through the cached getNeighbors. Static scratch collections (fullLib,
 * eyecandidates, eyes) carry results out of calls, so their contents belong to the latest call
 * only.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CynoFen
{
     class Group
    {
        /// <summary>
        /// Key of this group in board.myGroup and the value stored in board.myGroupPosition for
        /// each of its stones; it is the position of the stone the group was created with, and in a
        /// merge the absorbing group keeps its key.
        /// </summary>
        public int myposition;
        /// <summary>
        /// Stones of the group.
        /// </summary>
        public Dictionary<int, int> myFields;
        /// <summary>
        /// Eye points credited to this group; removeFromEmptyFields can add whole enclosed empty
        /// regions here.
        /// </summary>
        public Dictionary<int, int> myEyes;
        /// <summary>
        /// Points orthogonally next to a stone of the group, occupied or not; addField with quick
        /// false drops a point from here once it becomes a stone.
        /// </summary>
        public Dictionary<int, int> myNeighbors;
        /// <summary>
        /// Empty adjacent points; killed adds points freed by captures.
        /// </summary>
        public Dictionary<int, int> myLibs;
        /// <summary>
        /// Empty adjacent points whose other orthogonal neighbours were all stones of this colour
        /// when recorded; checkeyes and checkeyes_new promote them to myEyes.
        /// </summary>
        public Dictionary<int, int> mypotEye;
        /// <summary>
        /// Counters raised by checkAlive; they accumulate across aliveCount calls.
        /// </summary>
        public int alive;
        public int dead;
        public double alivestat;

        public color myColor;
        public Group(int position, int boardsize, color color, Board board)
        {
            myColor = color;
            myposition = position;
            myFields = new Dictionary<int, int>();
            myNeighbors = new Dictionary<int, int>();
            myEyes = new Dictionary<int, int>();
            myLibs = new Dictionary<int, int>();
            mypotEye = new Dictionary<int, int>();
            // Quick mode skips the neighbour cleanup, which has nothing to remove for a brand-new
            // group; with one stone in myFields, addNeighbors rebuilds the neighbour set.
            addField(myposition, board, true);
        }

        /// <summary>
        /// Adds a stone. With quick false the point first leaves the neighbour, liberty and
        /// potential-eye sets, since a stone can't be its own liberty. addNeighbors runs before the
        /// board map points at this group, which is why it skips the new stone when looking around
        /// a liberty.
        /// </summary>
        public void addField(int theposition, Board board, bool quick)
        {
            myFields[theposition] = theposition;
            if (!quick)
                if (myNeighbors.ContainsKey(theposition))
                {
                    myNeighbors.Remove(theposition);
                    myLibs.Remove(theposition);
                    mypotEye.Remove(theposition);
                }
            addNeighbors(theposition, board, quick);
            board.myGroupPosition[theposition] = myposition;
        }


        /// <summary>
        /// Absorbs theGroup: its sets are unioned into this group's, each of its stones is remapped
        /// on the board to this group's key, and dispose then removes it from board.myGroup. The
        /// remapping has to happen here because dispose doesn't touch the position map.
        /// </summary>
        public void merge(Group theGroup, Board theBoard)
        {
            foreach (int lib in theGroup.myNeighbors.Keys)
            {
                myNeighbors[lib] = lib;
            }
            foreach (int lib in theGroup.myLibs.Keys)
            {
                myLibs[lib] = lib;
            }
            foreach (int p in theGroup.mypotEye.Keys)
            {
                mypotEye[p] = p;
            }
            foreach (int field in theGroup.myFields.Keys)
            {
                myFields[field] = field;
                theBoard.myGroupPosition[field] = myposition;
            }
            foreach (int empt in theGroup.myEyes.Keys)
            {
                myEyes[empt] = empt;
            }
            // Afterwards theGroup's stones and eyes are cleared and it is out of the table; its
            // other sets are left as they were.
            theGroup.dispose(theBoard);
        }

        /// <summary>
        /// Records the orthogonal neighbours of a newly added stone. Points already in this group
        /// are skipped unless quick is set; each empty neighbour becomes a liberty and is also
        /// tested as a potential eye.
        /// </summary>
        public void addNeighbors(int position, Board board, bool quick)
        {
            // For the first stone, the neighbour set is rebuilt from a copy of the cached
            // dictionary, so later edits to myNeighbors can't change the shared cache entry.
            if (myFields.Count == 1)
            {
                myNeighbors = new Dictionary<int, int>(getNeighbors(position, board.myboardsize));

            }

            foreach (int pos in getNeighbors(position, board.myboardsize).Keys)
            {
               
               
               if (quick || ! myFields.ContainsKey(pos))
                { 
                    myNeighbors[pos] = pos;
                

                    if (!board.myGroupPosition.ContainsKey(pos))
                    {
                        myLibs[pos] = pos;

                        // pos is a potential eye only when every other orthogonal neighbour holds
                        // a stone of this colour. Example on 9x9: new stone at 10, liberty 11; if
                        // 2, 12 and 20 are all own-colour stones, 11 is recorded; one empty or
                        // opposing point stops the test.
                        bool foundpoteye = true;
                        List<int> groupfound = new List<int>();
                        foreach (int gpos in getNeighbors(pos, board.myboardsize).Keys)
                        {
                            // The new stone is skipped because the board map doesn't list it yet.
                            if (gpos == position)
                                continue;

                            if (!(board.myGroupPosition.ContainsKey(gpos)) || board.myGroup[board.myGroupPosition[gpos]].myColor != myColor)
                            {
                                foundpoteye = false;
                                break;
                            }

                            else
                            {
                                if (!groupfound.Contains(board.myGroupPosition[gpos]))
                                    groupfound.Add(board.myGroupPosition[gpos]);
                            }
                        }
                        // Every same-coloured group around the point gets it as a potential eye,
                        // not only this group.
                        if (foundpoteye)
                        {
                            foreach (int g in groupfound)
                            {
                                board.myGroup[g].mypotEye[pos] = pos;
                            }
                            mypotEye[pos] = pos;
                        }
                    }
                }
            }

        }


        /// <summary>
        /// Builds a copy for board. The constructor still runs addField on that board, so its
        /// position map points myposition at this key. The sets the constructor built are then
        /// replaced by copies of this group's sets, so later changes to one group don't show in the
        /// other.
        /// </summary>
        public Group Copy(Board board)
        {
            Group copy = new Group(myposition, board.myboardsize, myColor,board);
            copy.myFields = DictCopy(myFields);
            copy.myEyes = DictCopy(myEyes);
            copy.myLibs = DictCopy(myLibs);
            copy.mypotEye = DictCopy(mypotEye);
            copy.myNeighbors = DictCopy(myNeighbors);
            copy.alive = alive;
            copy.dead = dead;
            return copy; 
        }

        /// <summary>
        /// Returns a new dictionary with the same entries; with int keys and values the two share
        /// nothing.
        /// </summary>
        public  static Dictionary<int, int> DictCopy(Dictionary<int, int> theDictToCopy)
        {
            return new Dictionary<int, int>(theDictToCopy);
        }
         /// <summary>
         /// Clears stones and eyes and removes the group from board.myGroup. Position-map entries
         /// for its stones are left alone, so callers remap or remove them, as merge and killed do.
         /// </summary>
         void dispose(Board theBoard)
        {
            myFields.Clear();
            myEyes.Clear();
            theBoard.myGroup.Remove(myposition);
        }


        /// <summary>
        /// Scans the square window within radius columns and rows of position, clipped at the board
        /// edges and excluding position itself, and returns each occupied point mapped to its group
        /// key. Example: boardsize 9, position 0, radius 2 gives x and y from 0 to 2, so eight
        /// points are checked.
        /// </summary>
        public static Dictionary<int, int> getNeighbors_rad_no_cache(int position, Board theBoard, int radius)
        {
            int boardsize = theBoard.myboardsize;
      		

            Dictionary<int, int> neighbors = new Dictionary<int, int>();

            // Column is position % boardsize and row is position / boardsize; these bounds stop x
            // and y at the edges, so an index never wraps into another row.
            for (int x = -Math.Min(radius, position % boardsize); x <= Math.Min(radius, boardsize - (position % boardsize) - 1); x++)
            {
                for (int y = -Math.Min(radius, position / boardsize); y <= Math.Min(radius, boardsize - (position / boardsize) - 1); y++)
                {
                    if (x == 0 && y == 0)
                        continue;
                    if (theBoard.myGroupPosition.ContainsKey(position + x + y * boardsize))
                        neighbors[position + x + y * boardsize] = theBoard.myGroupPosition[position + x + y * boardsize];
                }
            }
            return neighbors;
        }

        public static Dictionary<int, Dictionary<int, int>> myRadCache = new Dictionary<int, Dictionary<int, int>>();

        /// <summary>
        /// Cached form of getNeighbors_rad_no_cache. The first result for a radius and position is
        /// stored and returned from then on, so it shows the stones present at that first call.
        /// </summary>
        public static Dictionary<int, int> getNeighbors_rad(int position, Board theBoard, int radius)
        {
            int boardsize = theBoard.myboardsize;
            // The key is distinct per radius and position for one board size, because position is
            // below boardsize*boardsize. Example: boardsize 9, radius 1, position 10 gives 91;
            // radius 2, position 10 gives 172.
            int key = radius * boardsize * boardsize + position;

            if (myRadCache.ContainsKey(key))
                return myRadCache[key];

    
            Dictionary<int, int> neighbors = getNeighbors_rad_no_cache(position, theBoard, radius);

            myRadCache[key] = neighbors;
            return neighbors;
        }


        /// <summary>
        /// Same window as getNeighbors_rad_no_cache but returns the empty points, each mapped to
        /// itself; it isn't cached, so it follows the current board.
        /// </summary>
        public static Dictionary<int, int> getNeighbors_Fields_rad(int position, Board theBoard, int radius)
        {
            int boardsize = theBoard.myboardsize; Dictionary<int, int> neighbors = new Dictionary<int, int>();

            for (int x = -Math.Min(radius, position % boardsize); x <= Math.Min(radius, boardsize - (position % boardsize) - 1); x++)
            {
                for (int y = -Math.Min(radius, position / boardsize); y <= Math.Min(radius, boardsize - (position / boardsize) - 1); y++)
                {
                    if (x == 0 && y == 0)
                        continue;
                    if (!theBoard.myGroupPosition.ContainsKey(position + x + y * boardsize))
                        neighbors[position + x + y * boardsize] = position + x + y * boardsize;
                }
            }
            return neighbors;
        }


        /// <summary>
        /// This cache is keyed by position alone, so it holds the neighbours of one board size;
        /// the GTP boardsize command empties it when it sets a new size.
        /// </summary>
        public static Dictionary<int, Dictionary<int, int>> myNeighborCach = new Dictionary<int, Dictionary<int, int>>();

        /// <summary>
        /// Returns the up to four orthogonal neighbours of position, leaving out those off the
        /// board. The dictionary is stored in myNeighborCach and handed to every later caller, so
        /// callers must not modify it. Example: boardsize 9, position 8 is in the last column and
        /// top row, so only 17 and 7 are returned.
        /// </summary>
        public static Dictionary<int, int> getNeighbors(int position, int boardsize)
        {
            if (myNeighborCach.ContainsKey(position))
                return myNeighborCach[position];

            Dictionary<int, int> neighbors = new Dictionary<int, int>();
            if (position % boardsize != boardsize - 1)
                neighbors[position + 1] = position + 1;
            if (position / boardsize != boardsize - 1)
                neighbors[position + boardsize] = position + boardsize;
            if (position / boardsize != 0)
                neighbors[position - boardsize] = position - boardsize;
            if (position % boardsize != 0)
                neighbors[position - 1] = position - 1;

            myNeighborCach[position] = neighbors;

            return neighbors;
        }
        
        /// <summary>
        /// Removes a captured group. For each stone, every bordering stone of another group gains
        /// that point as a liberty, and also as a potential eye when a single stone was captured.
        /// The point then leaves the position map and joins myEmptyFields. Comparing group keys
        /// skips this group's remaining stones, which stay mapped while the loop runs.
        /// </summary>
        internal void killed(Board board)
        {
            foreach (int pos in myFields.Keys)
            {
                foreach (int p in getNeighbors(pos, board.myboardsize).Keys)
                {
                    if (board.myGroupPosition.ContainsKey(p) && board.myGroup[board.myGroupPosition[p]].myposition != myposition)
                    {
                        board.myGroup[board.myGroupPosition[p]].myLibs[pos] = pos;
                        if (myFields.Count == 1)
                            board.myGroup[board.myGroupPosition[p]].mypotEye[pos] = pos;
                    }


                }
                board.myGroupPosition.Remove(pos);
                board.myEmptyFields.Add(pos);
            }
            // dispose runs only after all stones have left the position map above.
            dispose(board);
       
            Board.movesb.Clear();
            Board.movesw.Clear();
        }
        /// <summary>
        /// Reads the tracked liberty set; theBoard isn't consulted.
        /// </summary>
        internal int getLibertyCount(Board theBoard)
        {
            return myLibs.Count;
        }
        /// <summary>
        /// Counts empty orthogonal neighbours of one point, without liberties gained from groups it
        /// would join.
        /// </summary>
        public static int getLibertyCount(int thepos, Board theBoard)
        {
           
            int libs = 0;
            foreach (int pos in getNeighbors(thepos, theBoard.myboardsize).Keys)
            {
                if (!theBoard.myGroupPosition.ContainsKey(pos))
                {
                    libs++;
                }
            }           
            return libs;
        }

        /// <summary>
        /// Estimates the liberties a stone of theBoard.mytoMove at thepos would have, collecting
        /// them in fullLib and returning its size. Counting stops once the count exceeds morethan,
        /// so a result above morethan is only a lower bound; 99 is returned when a joined own group
        /// already has two or more eyes.
        /// </summary>
        public static int getLibertyCount_full(int thepos, Board theBoard, int morethan)
        {
            int atari = -1;
            // fullLib is static, so its contents belong to the latest call.
            fullLib.Clear();

            foreach (int pos in getNeighbors(thepos, theBoard.myboardsize).Keys)
            {
                if (!theBoard.myGroupPosition.ContainsKey(pos))
                {
                    if (!fullLib.ContainsKey(pos))
                    {
                        fullLib[pos] = pos;
                    }
                    if (fullLib.Count > morethan)
                        break;
                }
                else
                {
                    Group theGroup = theBoard.myGroup[theBoard.myGroupPosition[pos]];

                    if (theGroup.myColor == theBoard.mytoMove)
                    {
                        // Joining an own group gives its liberties minus thepos. Example: morethan
                        // 1 and a neighbour group with 3 liberties: 3 - 1 = 2 > 1, so 2 is
                        // returned at once.
                        if (theGroup.myLibs.Count - 1 > morethan)
                            return morethan + 1;


                        if (theGroup.myEyes.Count > 1)
                            return 99;

                        foreach (int lib in theGroup.myLibs.Keys)
                        {
                            if (lib != thepos)
                                if (!fullLib.ContainsKey(lib))
                                    fullLib[lib] = lib;
                            if (fullLib.Count > morethan)
                                break;
                        }
                    }
                    else
                    {
                        // An opposing neighbour with one liberty (thepos, when thepos is empty) is
                        // captured by the move, so its stone at pos becomes a liberty. A captured
                        // group of more than one stone is remembered in atari for the second pass.
                        if (theGroup.myLibs.Count == 1)
                        {
                            if (!fullLib.ContainsKey(pos))
                                fullLib[pos] = pos;
                            if (theGroup.myFields.Count > 1)
                                atari = theGroup.myposition;
                            if (fullLib.Count > morethan)
                                break;
                        }
                    }
                }
            }

            // Second pass: stones of the captured group that border one of the mover's
            // neighbouring groups also become liberties after the capture. Only the last
            // multi-stone group found in atari is used.
            if (atari > -1 && fullLib.Count <= morethan)
            {
                foreach (int pos in getNeighbors(thepos, theBoard.myboardsize).Keys)
                {
                    if (!theBoard.myGroupPosition.ContainsKey(pos))
                        continue;
                    Group theGroup = theBoard.myGroup[theBoard.myGroupPosition[pos]];
                    if (theGroup.myColor == theBoard.mytoMove)
                    {
                        foreach (int g in theBoard.myGroup[atari].myFields.Keys)
                        {
                            if (theGroup.myNeighbors.ContainsKey(g))
                            {
                                if (!fullLib.ContainsKey(g))
                                    fullLib[g] = g;
                                if (fullLib.Count > morethan)
                                    break;
                            }
                            if (fullLib.Count > morethan)
                                break;
                        }
                    }
                }
            }
           
            return fullLib.Count;
        }

        /// <summary>
        /// Promotes potential eyes that check_pos_as_eye accepts. Each promoted point moves to
        /// myEyes, any other group bordering it is merged in, and the check runs again on the grown
        /// group; looping over a list copy keeps these changes from breaking the loop. Every
        /// neighbour of a potential eye must be occupied, since the board map is indexed directly.
        /// </summary>
        internal void checkeyes_new(Board board)
        {
            foreach(int item in mypotEye.Keys.ToList() )
            {
                if (check_pos_as_eye(item, board))
                {
                
                    myEyes[item] = item;
                    mypotEye.Remove(item);

                    foreach (int neighbor in getNeighbors(item, board.myboardsize).Keys)
                    {
                        if (board.myGroupPosition[neighbor] != myposition)
                            {
                                merge(board.myGroup[board.myGroupPosition[neighbor]], board);
                                checkeyes_new(board);
                            }
                    }
                    // Once the group has two eyes, the point is passed to removeFromEmptyFields.
                    if (myEyes.Count > 1)
                        removeFromEmptyFields(item, board);
                }
            }
        }

        /// <summary>
        /// True when every neighbour of p is a stone of this group, or of another group when both
        /// that group and this one already own an eye. A group with no eye can gain one only when
        /// its own stones bound the point.
        /// </summary>
        private bool check_pos_as_eye(int p, Board board)
        {

            foreach (int neighbor in getNeighbors(p, board.myboardsize).Keys)
            {
                if (board.myGroupPosition[neighbor] == myposition)
                    continue;
                if (board.myGroup[board.myGroupPosition[neighbor]].myEyes.Count > 0 && myEyes.Count > 0)
                    continue;
                

                return false;
                
            }
            return true;
        }

        /// <summary>
        /// Maps a potential eye point to the single other group sharing its border with this one;
        /// cleared at the start of each checkeyes call.
        /// </summary>
        public static Dictionary<int,int> eyecandidates = new Dictionary<int,int>();

        /// <summary>
        /// Classifies potential eyes. A point whose neighbours are all this group's stones becomes
        /// an eye at once. A point bordered by this group and exactly one other same-coloured group
        /// is kept as a candidate. Empty or opposing neighbours, or a second other group, rule it
        /// out.
        /// </summary>
        internal void checkeyes(Board board)
        {

            eyecandidates.Clear();
            // Points that are already eyes are dropped from the potential set first.
            if (mypotEye.Count > 0 && myEyes.Count > 0)
            {
                foreach (int potE in myEyes.Keys)
                {
                    if (mypotEye.ContainsKey(potE))
                    {
                        mypotEye.Remove(potE);
                    }
                }
            }
            foreach (int item in mypotEye.Keys.ToList())
            {
                // notEye stays true while the point can still be an eye; false means it is ruled
                // out.
                bool notEye = true;
               foreach (int neighbor in getNeighbors(item, board.myboardsize).Keys)
                {
                    if (!board.myGroupPosition.ContainsKey(neighbor) || board.myGroup[board.myGroupPosition[neighbor]].myColor != myColor)
                    {
                        notEye = false;
                        eyecandidates.Remove(item);
                        break;
                    }
                    if (board.myGroupPosition[neighbor] != myposition)
                    {
                        if (!eyecandidates.ContainsKey(item))
                            eyecandidates[item] = board.myGroupPosition[neighbor];
                        else if (eyecandidates[item] != board.myGroupPosition[neighbor])
                        {
                            notEye = false;
                            eyecandidates.Remove(item);
                            break;
                        }
                    }
                }
                // An eye of this group alone; once the group has two or more eyes, its empty
                // fields are pruned too.
                if (notEye && !eyecandidates.ContainsKey(item))
                {
                    if (myEyes.Count == 0)
                    {
                        myEyes[item] = item;
                        if (mypotEye.ContainsKey(item))
                            mypotEye.Remove(item);
                    }
                    else
                    {
                        myEyes[item] = item;
                        if (mypotEye.ContainsKey(item))
                            mypotEye.Remove(item);

                        removeFromEmptyFields(item, board);
                    }
                }
            }
            // Two candidate points shared with the same other group become eyes of both groups,
            // and that group is merged in. Example: points A and B each border only this group and
            // G; A puts G in touched, B finds it there, so A and B become eyes and G is queued.
            if (eyecandidates.Count > 1)
            {
                List<int> mergegroups = new List<int>();
                List<int> touched = new List<int>();
                foreach (int item in eyecandidates.Keys)
                {
                    if (touched.Contains(eyecandidates[item]))
                    {
                        foreach (int sharedeye in eyecandidates.Keys)
                        {
                            if (eyecandidates[sharedeye] == eyecandidates[item])
                            {
                                myEyes[sharedeye] = sharedeye;
                                if (mypotEye.ContainsKey(sharedeye))
                                    mypotEye.Remove(sharedeye);

                                board.myGroup[eyecandidates[item]].myEyes[sharedeye] = sharedeye;
                                if (board.myGroup[eyecandidates[item]].mypotEye.ContainsKey(sharedeye))
                                    board.myGroup[eyecandidates[item]].mypotEye.Remove(sharedeye);
                              
                                if (!mergegroups.Contains(eyecandidates[item]) && eyecandidates[item] != myposition)
                                    mergegroups.Add(eyecandidates[item]);
                                removeFromEmptyFields(sharedeye, board);
                            }
                        }
                    }
                    else
                        touched.Add(eyecandidates[item]);
                }
                    if(mergegroups.Count > 0)
                    {   
                    foreach (int gr in mergegroups)
                    {
                       merge(board.myGroup[gr], board);
                    }
                    // The merged groups may bring new potential eyes, so the whole check is
                    // repeated.
                    checkeyes(board);
                }
            }
        }


        /// <summary>
        /// Acts only once the group has two or more eyes. The eye points leave board.myEmptyFields.
        /// Any empty region next to a liberty is also claimed as eyes and removed from the empty
        /// list, provided it has at most eight points and borders only same-coloured groups with
        /// two or more eyes.
        /// </summary>
        private void removeFromEmptyFields(int pos, Board board)
        {
            if (myEyes.Count > 1)
            {
                if (board.myEmptyFields.Contains(pos))
                    board.myEmptyFields.Remove(pos);
                // With exactly two eyes the first eye is removed as well, so both eye points leave
                // the empty list; FirstOrDefault and ElementAt(0) name the same entry.
                if (myEyes.Count == 2)
                {

                    if (board.myEmptyFields.Contains(myEyes.FirstOrDefault().Key))
                        board.myEmptyFields.Remove(myEyes.ElementAt(0).Key);
                }
                foreach (int field in myLibs.Keys)
                {
                    if (myEyes.ContainsKey(field))
                        continue;
                    foreach (int neighborfield in getNeighbors(field, board.myboardsize).Keys)
                    {

                        if (myFields.ContainsKey(neighborfield))
                            continue;
                        if (board.myGroupPosition.ContainsKey(neighborfield))
                        {
                            if (board.myGroup[board.myGroupPosition[neighborfield]].myEyes.Count < 2 || board.myGroup[board.myGroupPosition[neighborfield]].myColor != myColor)
                                break;
                        }
                    }
                    if(!myEyes.ContainsKey(field))
                    {
                        // eyes is reset before each fill; getFieldsOfMyAliveGroups sets it to null
                        // to report failure.
                        eyes = new List<int>();
                        getFieldsOfMyAliveGroups(field, board);
                        if (eyes != null)
                        {
                            foreach (int p in eyes)
                            {
                                myEyes[p] = p;
                                board.myEmptyFields.Remove(p);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shared result of getFieldsOfMyAliveGroups: the points collected so far, or null after a
        /// failed fill.
        /// </summary>
        public static List<int> eyes;
        /// <summary>
        /// Depth-first fill over empty points starting at lib. It fails, setting eyes to null, when
        /// the region would pass eight points or touches a stone whose group has fewer than two
        /// eyes or another colour; recursion unwinds at once after a failure.
        /// </summary>
        private void getFieldsOfMyAliveGroups(int lib, Board board)
        {
            if (eyes.Count > 7)
            {
                eyes = null;
                return;
            }
           
                eyes.Add(lib);
            
            foreach (int field in getNeighbors(lib, board.myboardsize).Keys)
            {

                if (board.myGroupPosition.ContainsKey(field))
                {
                    if (board.myGroup[board.myGroupPosition[field]].myEyes.Count < 2 || board.myGroup[board.myGroupPosition[field]].myColor != myColor)
                    {
                       
                        eyes = null;
                        return;
                    }
                    

                }
                else
                {
                    if (eyes.Contains(field))
                        continue;
                    getFieldsOfMyAliveGroups(field, board);

                     if (eyes == null){
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Checks every group of theBoard against theResultBoard. The counters add up across calls,
        /// so repeated calls tally how often each group survived.
        /// </summary>
        internal static void aliveCount(Board theBoard, Board theResultBoard)
        {
            foreach (Group theGroup in theBoard.myGroup.Values)
            {
                theGroup.checkAlive(theResultBoard);
            }
        }
        /// <summary>
        /// A group counts as dead if any of its points is empty or held by the other colour on
        /// theResultBoard; otherwise it counts as alive.
        /// </summary>
        private void checkAlive(Board theResultBoard)
        {
            bool dead = false;
            foreach (int field in myFields.Keys)
            {
                if (theResultBoard.myGroupPosition.ContainsKey(field))
                {
                    if (theResultBoard.myGroup[theResultBoard.myGroupPosition[field]].myColor != myColor)
                    {
                        dead = true;
                        break;
                    }
                }
                else
                {
                    dead = true;
                    break;
                }
            }
            if (dead)
                this.dead++;
            else
                this.alive++;
        }

        /// <summary>
        /// Scratch set for getLibertyCount_full; callers get its size as the return value.
        /// </summary>
        public static Dictionary<int, int> fullLib = new Dictionary<int, int>();
    }
}
