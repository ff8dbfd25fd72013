// Creates a Game and hands control to its Run method.
new Game().Run();
