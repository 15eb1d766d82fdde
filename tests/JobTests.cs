/*
 * Drives the built program end to end through Engine: each test starts a fresh process with
 * command-line options. It then either reads all output until the process exits, or sends GTP
 * commands one at a time and compares the lines of each reply. Self play and the regression series
 * run to completion by themselves. The GTP tests set up a board, play stones and check generated
 * moves, handicap stones, final status and the chat log. The assembly attribute turns off parallel
 * test runs, so the engine processes run one after another.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CynoFen.Tests
{
    /// <summary>
    /// One test a job of shared/JOBS.md, each through the built program as its users start it.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// The bare acknowledgement: a reply of one line, "=", with no value after it.
        /// </summary>
        private static readonly string[] myAck = new[] { "=" };

        [Fact]
        public void selfPlayPrintsABoardAfterEachMoveAndEndsByItself()
        {
            using Engine theEngine = new Engine("-size5", "-time1");
            List<string> theLines = theEngine.readToEnd();

            Assert.Equal(0, theEngine.myProcess.ExitCode);
            // Indexes of every "Count: " line, one per printed move, kept as positions so the
            // lines above them can be checked.
            List<int> theCounts = Enumerable.Range(0, theLines.Count).Where(i => theLines[i].StartsWith("Count: ")).ToList();
            Assert.NotEmpty(theCounts);
            // Each count line must pair with exactly one line that begins with a border followed
            // by a space, the five dashes matching the size-5 board.
            Assert.Equal(theCounts.Count, theLines.Count(l => l.StartsWith("+-----+ ")));
            // Two lines above each count line sits a bare border, so every count follows a drawn
            // board.
            Assert.All(theCounts, i => Assert.Equal("+-----+", theLines[i - 2]));
        }

        [Fact]
        public void regressionSeriesPrintsTheScoreAfterEachGame()
        {
            using Engine theEngine = new Engine("-regr2", "-size5", "-time1");
            List<string> theLines = theEngine.readToEnd();

            // With -regr2 the program plays two games and prints one score line after each, so
            // exactly two lines come out.
            Assert.Equal(2, theLines.Count);
            Match theLast = Regex.Match(theLines[1], @"^White: (\d+) Black: (\d+)$");
            Assert.Matches(@"^White: \d+ Black: \d+$", theLines[0]);
            Assert.True(theLast.Success);
            // The final tally adds up to the two games played, e.g. 1 and 1 or 2 and 0.
            Assert.Equal(2, int.Parse(theLast.Groups[1].Value) + int.Parse(theLast.Groups[2].Value));
        }

        [Fact]
        public void gtpIdentificationIsAnswered()
        {
            using Engine theEngine = new Engine("-gtpm", "-v");

            Assert.Equal(new[] { "=cynofen" }, theEngine.ask("name"));
            Assert.Equal(new[] { "=0.644, Have a nice game :-) " }, theEngine.ask("version"));
            Assert.Equal(new[] { "=2" }, theEngine.ask("protocol_version"));
            // A multi-line reply: only its first line carries the "=" prefix, and each following
            // line names one more command.
            Assert.Equal(new[] { "=quit", "name", "komi", "kgs-chat", "time_settings", "clear_board", "boardsize", "final_status_list", "set_free_handicap", "place_free_handicap" }, theEngine.ask("list_commands"));
            // An unknown command still gets the bare acknowledgement, not an error.
            Assert.Equal(myAck, theEngine.ask("foo bar"));
        }

        [Fact]
        public void gtpSetupCommandsAreAcknowledged()
        {
            using Engine theEngine = new Engine("-gtpm");

            // "komi abc" carries a value that is not a number, yet it is acknowledged like the
            // valid setup commands.
            foreach (string command in new[] { "boardsize 9", "clear_board", "komi 6.5", "time_settings 300 30 5", "komi abc" })
            {
                Assert.Equal(myAck, theEngine.ask(command));
            }
        }

        [Fact]
        public void gtpPlayThenGenmoveAnswersAFreePointAndTheChatLine()
        {
            using Engine theEngine = new Engine("-gtpm", "-time1");
            theEngine.ask("boardsize 9");
            theEngine.ask("clear_board");
            theEngine.ask("komi 6.5");
            theEngine.ask("komi abc");
            theEngine.ask("play b E5");

            List<string> theMove = theEngine.ask("genmove w");
            Assert.Single(theMove);
            Assert.Matches("^=[A-HJ][1-9]$", theMove[0]);
            // E5 already holds black's stone, so white must choose another point.
            Assert.NotEqual("=E5", theMove[0]);

            List<string> theChat = theEngine.ask("kgs-chat");
            // White's generated move is the second move of the game, hence "move 002".
            Assert.StartsWith("=move 002 ", theChat.Single());
            Assert.Contains(" K: +07.5 ", theChat[0]);
            // Single() fails on zero or several logs; the working folder is new for each Engine,
            // so only this run's log can be there.
            string theLog = Directory.GetFiles(theEngine.myProcess.StartInfo.WorkingDirectory, "*.log").Single();
            Assert.StartsWith("c:\\temp\\CynoFen\\sgf\\", Path.GetFileName(theLog));
            Assert.StartsWith("=move 002 ", File.ReadAllText(theLog));

            // A play command missing its vertex gets an error reply starting with "?"; the next
            // line checks that the program keeps answering afterwards.
            Assert.StartsWith("? arg: play b", theEngine.ask("play b").Single());
            Assert.Equal(new[] { "=2" }, theEngine.ask("protocol_version"));
        }

        /// <summary>
        /// Black fills rows 3 and 7 completely, 18 stones, and then one white stone goes on E5
        /// between them.
        /// </summary>
        private static void playRowsAroundAWhiteStone(Engine theEngine)
        {
            theEngine.ask("boardsize 9");
            theEngine.ask("clear_board");
            foreach (string row in new[] { "3", "7" })
            {
                foreach (char letter in "ABCDEFGHJ")
                {
                    theEngine.ask("play b " + letter + row);
                }
            }
            theEngine.ask("play w E5");
        }

        [Fact]
        public void gtpGenmovePassesWhenAheadAfterAPassThenListsTheFinalStatus()
        {
            using Engine theEngine = new Engine("-gtpm", "-time1");
            playRowsAroundAWhiteStone(theEngine);
            // White's pass comes before black is asked to move, which is the situation the
            // expected black pass answers.
            theEngine.ask("play w pass");

            Assert.Equal(new[] { "=pass" }, theEngine.ask("genmove b"));
            // The lone white stone is reported dead, on the line after the "=".
            Assert.Equal(new[] { "=", "E5" }, theEngine.ask("final_status_list dead"));
            List<string> theAlive = theEngine.ask("final_status_list alive");
            Assert.Equal("=", theAlive[0]);
            // Both sides are sorted, so the test ignores the order in which the program lists the
            // 18 alive black stones.
            Assert.Equal("ABCDEFGHJ".SelectMany(l => new[] { l + "3", l + "7" }).OrderBy(v => v), theAlive.Skip(1).OrderBy(v => v));
        }

        [Fact]
        public void gtpGenmoveResignsWhenLost()
        {
            using Engine theEngine = new Engine("-gtpm", "-time1");
            playRowsAroundAWhiteStone(theEngine);

            // The same position without white's pass: white, asked to move, resigns.
            Assert.Equal(new[] { "=resign" }, theEngine.ask("genmove w"));
        }

        [Fact]
        public void gtpHandicapStonesArePlacedForBlack()
        {
            using Engine theEngine = new Engine("-gtpm", "-time1");
            theEngine.ask("boardsize 19");
            theEngine.ask("clear_board");

            // Four handicap stones come back on one line, each vertex followed by a space.
            Assert.Equal(new[] { "=D4 Q16 Q4 D16 " }, theEngine.ask("place_free_handicap 4"));
            theEngine.ask("clear_board");
            Assert.Equal("=", theEngine.ask("set_free_handicap D4 Q16")[0]);
            string theMove = theEngine.ask("genmove w").Single();
            // On 19x19 the columns run A to T without I, and the rows run 1 to 19.
            Assert.Matches("^=[A-HJ-T]([1-9]|1[0-9])$", theMove);
            // White may not answer on either handicap stone.
            Assert.DoesNotContain(theMove, new[] { "=D4", "=Q16" });
        }

        [Fact]
        public void gtpBoardSizeChangeKeepsPlayingAndQuitEndsTheProgram()
        {
            using Engine theEngine = new Engine("-gtpm", "-time1");
            // The size changes from 13 to 9 mid-session. On 9x9, white H1 and J2 take black's J1,
            // and white B1 and A2 take black's A1, before white passes.
            foreach (string command in new[] { "boardsize 13", "clear_board", "play b G7", "boardsize 9", "clear_board", "play b J1", "play w H1", "play w J2", "play b A1", "play w B1", "play w A2", "play w pass" })
            {
                theEngine.ask(command);
            }

            Assert.Matches("^=([A-HJ][1-9]|pass)$", theEngine.ask("genmove b").Single());
            Assert.Equal(new[] { "=2" }, theEngine.ask("protocol_version"));
            Assert.Equal(myAck, theEngine.ask("quit"));
            // After quit is acknowledged, no further output comes before the process ends.
            Assert.Empty(theEngine.readToEnd());
            Assert.Equal(0, theEngine.myProcess.ExitCode);
        }

        [Fact]
        public void gtpDebugPrintsTheSearchLinesBeforeTheMove()
        {
            using Engine theEngine = new Engine("-gtpm", "-gtpd", "-time1");
            theEngine.ask("boardsize 9");
            theEngine.ask("clear_board");

            // With -gtpd, debug lines prefixed "# " form the first reply to genmove, starting with
            // the search line for move 001.
            Assert.StartsWith("# =move 001 ", theEngine.ask("genmove b")[0]);
            // The move itself follows as a separate reply, after the blank line that ends the
            // debug reply.
            Assert.Matches("^=[A-HJ][1-9]$", theEngine.reply().Single());
        }
    }
}
