/*
 * Converts between move indices, laid out as row times board size plus column, and coordinates
 * such as "C3", and appends a game's chat line to a log file. Column letters come from
 * k_gtp_koordinaten, which has no "i".
 */
using System;
using System.IO;

namespace CynoFen
{
	class Sgf
	{
		public static string k_sgf_koordinaten = " abcdefghijklmnopqrst";
		public static string k_gtp_koordinaten = "abcdefghjklmnopqrstuvwxyz";

		public static string get_Sgf_Position(int themove, int boardsize)
		{
			int row;
			int col;
			// For board size 9, move 20 gives row 3 and column 2, so "C3"; the formatted version
			// below gives "C03".
			row = themove / boardsize + 1;
			col = themove % boardsize;
			return Sgf.k_gtp_koordinaten.Substring(col, 1).ToUpper() + row.ToString();
		}

		public static string get_Sgf_Position_formated(int themove, int boardsize)
		{
			int row;
			int col;
			row = themove / boardsize + 1;
			col = themove % boardsize;
			return Sgf.k_gtp_koordinaten.Substring(col, 1).ToUpper() + row.ToString("00");
		}

		public static int get_Move_Position(string sgfPosition, int boardsize)
		{
			// A letter missing from the column table gives column -1.
			int col = Sgf.k_gtp_koordinaten.IndexOf(sgfPosition.Substring(0, 1).ToLower());
			int row = int.Parse(sgfPosition.Substring(1).Trim());
			// Inverts get_Sgf_Position: "C3" on size 9 gives 2*9+2 = 20.
			return (row - 1) * boardsize + col;
		}

		public static void writeLog(Tree theTree, Game theGame)
		{
			string fileName = "c:\\temp\\CynoFen\\sgf\\" + theGame.myName + ".log";
			try
			{
				File.AppendAllText(fileName, Game.chatstring(Tree.myRootBoard.myGame) + System.Environment.NewLine);
			}
			catch
			{
				// If the first folder fails, the log goes to a second folder; if that fails too,
				// the line is dropped and the game goes on.
				fileName = "c:\\xxx\\CynoFen\\sgf\\" + theGame.myName + ".log";
				try
				{
					File.AppendAllText(fileName, Game.chatstring(Tree.myRootBoard.myGame) + System.Environment.NewLine);
				}
				catch
				{
				}
			}
		}
	}
}
