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
			string result;
			int row;
			int col;
			// The quotient becomes the number and the remainder the letter; on 9x9, move 20 gives
			// "C3".
			col = themove / boardsize + 1;
			row = themove % boardsize;
			// The letter table has no "i", so column nine prints as "J".
			result = Sgf.k_gtp_koordinaten.Substring(row, 1).ToUpper() + col.ToString();
			return result;
		}

		public static string get_Sgf_Position_formated(int themove, int boardsize)
		{
			string result;
			int row;
			int col;
			col = themove / boardsize + 1;
			row = themove % boardsize;
			// Padding to two digits makes "C3" read "C03" so positions line up.
			result = Sgf.k_gtp_koordinaten.Substring(row, 1).ToUpper() + col.ToString("00");
			return result;
		}

		public static int get_Move_Position(string sgfPosition, int boardsize)
		{
			string temp = sgfPosition.Substring(0, 1).ToLower();
			// An unknown letter gives -1 here, which still yields a position one lower.
			int row = Sgf.k_gtp_koordinaten.IndexOf(temp);
			sgfPosition = sgfPosition.Substring(1).Trim();
			temp = sgfPosition;
			int col = int.Parse(temp);
			int iguess = (col - 1) * boardsize + row;
			return iguess;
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
