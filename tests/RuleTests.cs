/*
 * Builds a Game and a 9x9 Board that point at each other, places stones directly, and inspects the
 * board's group map, liberties, empty-point list, ko point and the legal-move map from getmoves.
 * Further tests run one self-play step through Game.play, call Sgf.writeLog with an unwritable
 * name, and convert vertices both ways.
 */
using Xunit;

namespace CynoFen.Tests
{
    /// <summary>
    /// The board rules the jobs rest on, through the classes joined as Program.Main joins them.
    /// Every board is 9x9: the neighbour cache is static.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// The game and board refer to each other, so the game's board is set after both exist, and
        /// the empty-point list is filled before any stone is placed.
        /// </summary>
        private static Board newBoard()
        {
            Game theGame = new Game(7.5, 1);
            Board theBoard = new Board(9, theGame);
            theGame.myBoard = theBoard;
            theBoard.fillEmptyFieldsList();
            return theBoard;
        }

        /// <summary>
        /// Row-major index: (1,2) gives 1 + 2*9 = 19.
        /// </summary>
        private static int at(int theX, int theY)
        {
            return theX + theY * 9;
        }

        /// <summary>
        /// Stones go down in the given order, so the last stone of a surrounding set is the one
        /// that makes the capture.
        /// </summary>
        private static void place(Board theBoard, color theColor, params int[] thePoints)
        {
            foreach (int point in thePoints)
            {
                theBoard.place(point, theColor);
            }
        }

        [Fact]
        public void placeCapturesAStoneAndAGroupAndGivesTheLibertiesBack()
        {
            Board theBoard = newBoard();
            place(theBoard, color.white, at(1, 1));
            // The fourth black stone, (1,2), takes the white stone's last liberty.
            place(theBoard, color.black, at(1, 0), at(0, 1), at(2, 1), at(1, 2));
            place(theBoard, color.white, at(4, 4), at(5, 4));
            place(theBoard, color.black, at(3, 4), at(6, 4), at(4, 3), at(5, 3), at(4, 5), at(5, 5));

            foreach (int point in new[] { at(1, 1), at(4, 4), at(5, 4) })
            {
                Assert.False(theBoard.myGroupPosition.ContainsKey(point));
                // A captured point leaves the group map and returns to the empty list.
                Assert.Contains(point, theBoard.myEmptyFields);
            }
            // The freed point becomes a liberty again for the black stone beside it.
            Assert.Contains(at(1, 1), theBoard.myGroup[theBoard.myGroupPosition[at(1, 2)]].myLibs.Keys);
            Group theCapturer = theBoard.myGroup[theBoard.myGroupPosition[at(5, 5)]];
            Assert.Contains(at(4, 4), theCapturer.myLibs.Keys);
            Assert.Contains(at(5, 4), theCapturer.myLibs.Keys);
            // -1 marks that no ko point is set after the two-stone capture.
            Assert.Equal(-1, theBoard.myKoField);
        }

        [Fact]
        public void theKoRetakeWaitsForAMoveElsewhere()
        {
            Board theBoard = newBoard();
            place(theBoard, color.black, at(1, 0), at(0, 1), at(1, 2));
            place(theBoard, color.white, at(2, 0), at(1, 1), at(3, 1), at(2, 2));
            // Black (2,1) takes white (1,1), and black's capturing stone is left with that point
            // as its only liberty.
            place(theBoard, color.black, at(2, 1));

            Assert.False(theBoard.myGroupPosition.ContainsKey(at(1, 1)));
            Assert.DoesNotContain(at(1, 1), theBoard.getmoves(color.white).Keys);
            // One exchange elsewhere lifts the ban on retaking at (1,1).
            place(theBoard, color.white, at(7, 7));
            place(theBoard, color.black, at(7, 6));
            Assert.Contains(at(1, 1), theBoard.getmoves(color.white).Keys);
        }

        [Fact]
        public void suicideAndFillingOnesOwnEyeAreNoMoves()
        {
            Board theBoard = newBoard();
            place(theBoard, color.black, at(1, 0), at(0, 1), at(1, 1));
            place(theBoard, color.black, at(3, 4), at(5, 4), at(4, 3), at(4, 5));

            // The corner (0,0), with black on both neighbours and the diagonal, is not offered to
            // black.
            Assert.DoesNotContain(at(0, 0), theBoard.getmoves(color.black).Keys);
            // A white stone at (4,4) would have no liberties, so it is not a white move.
            Assert.DoesNotContain(at(4, 4), theBoard.getmoves(color.white).Keys);
            // The centre point, surrounded by black only on its four sides, stays a legal black
            // move.
            Assert.Contains(at(4, 4), theBoard.getmoves(color.black).Keys);
        }

        [Fact]
        public void aPassInSelfPlayHandsTheMoveToTheOtherSide()
        {
            // Black has no legal move; white alone can play (0,1), capturing the corner stone.
            Board theBoard = newBoard();
            place(theBoard, color.black, at(0, 0));
            // Three points are left empty besides (0,1), and white surrounds them all.
            for (int point = 0; point < 81; point++)
            {
                if (point != at(0, 0) && point != at(0, 1) && point != at(4, 4) && point != at(8, 8))
                {
                    theBoard.place(point, color.white);
                }
            }
            theBoard.myGame.play();

            Assert.Equal(color.white, theBoard.myGroup[theBoard.myGroupPosition[at(0, 1)]].myColor);
        }

        [Fact]
        public void aLogLineThatCanBeWrittenNowhereIsDropped()
        {
            // Neither log folder exists for this name, so both writes fail.
            Board theBoard = newBoard();
            theBoard.myGame.theRoot = new Tree(null, theBoard);
            theBoard.myGame.myName = "missing/folder";

            // The test passes if this call returns without throwing.
            Sgf.writeLog(theBoard.myGame.theRoot, theBoard.myGame);
        }

        [Fact]
        public void sgfVerticesSkipTheLetterI()
        {
            Assert.Equal(80, Sgf.get_Move_Position("J9", 9));
            Assert.Equal(7, Sgf.get_Move_Position("H1", 9));
            Assert.Equal("J9", Sgf.get_Sgf_Position(80, 9));
            Assert.Equal("H1", Sgf.get_Sgf_Position(7, 9));
        }
    }
}
