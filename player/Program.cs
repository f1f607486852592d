// The player: builds the game's scene and plays it, one typed line at a time.
Scene.Build();
Host.Run(System.Console.In, System.Console.Out);
