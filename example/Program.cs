// Starts the game: builds and loads the scene, then reads one command a line from standard input until it ends.
using System;

Game game = new Game();
Console.WriteLine("commands: tap [NAME], key NAME, wait SECONDS, send OBJECT METHOD [ARG], show");
for (string line = Console.ReadLine(); line != null; line = Console.ReadLine()) game.Do(line);
