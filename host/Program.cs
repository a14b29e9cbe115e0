// The console host: builds the scene, starts the game and reads one command a line until the end
// of input.
using System;

Console.WriteLine(GameConsole.Help);
GameConsole game = new GameConsole();
for (string line = Console.ReadLine(); line != null; line = Console.ReadLine()) game.Execute(line);
