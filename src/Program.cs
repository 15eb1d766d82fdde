/*
 * Fills a Game and a Board from command-line options, then runs regression, the GTP loop or direct
 * play. In GTP mode a pool thread polls the console into the static Game.myInput, reading a new
 * line only once that field is back to string.Empty, while doit runs on the main thread.
 */
using System;
using System.Threading;
using System.Collections.Concurrent;

namespace CynoFen
{
	class Program
	{
		static void Main(string[] args)
		{
			Game theGame = new Game(7.5, 10);
			Board theBoard = new Board(9, theGame);
			theGame.myBoard = theBoard;
			if ((args != null) && (args.Length > 0))
				foreach (string arg in args)
				{
					// Every option is cut to its first five characters, so an argument shorter
					// than five matches nothing, and "-time30" matches "-time" with the number after it.
					switch (arg.ToLower().Substring(0, Math.Min(5, arg.Length)))
					{
						case "-gtpm":
							theGame.myisGTP = true;
							break;

						case "-gtpd":
							theGame.myisGTPDebug = true;
							break;

						case "-time":
							// Only digits may follow the option; "-time" alone or with other text
							// makes int.Parse throw.
							theGame.mysecondstothink = int.Parse(arg.ToLower().Replace("-time", string.Empty));
							break;

						case "-size":
							theBoard.myboardsize = int.Parse(arg.ToLower().Replace("-size", string.Empty));
							break;

						case "-regr":
							theGame.myRegression = int.Parse(arg.ToLower().Replace("-regr", string.Empty));
							break;
					}
				}
			if (theGame.myRegression > 0)
			{
				theGame.regression();
			}
			else
			{
				if (theGame.myisGTP)
				{
					ThreadPool.QueueUserWorkItem(new Program().readConsole, theGame);
					theGame.doit();
				}
				else
					theGame.play();
			}
		}

		public void readConsole(Object it)
		{
			while (true)
			{
				if (Game.myInput == string.Empty)
				{
					// At end of input ReadLine returns null, which is not string.Empty, so no
					// further lines are read.
					Game.myInput = Console.ReadLine();
				}
				Thread.Sleep(10);
			}
		}

	}

	internal enum color
	{
		black = 1,
		white = -1,
		empty = 0,
		gray = 2,
	}
}
