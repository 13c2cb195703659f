// The example: the host's part. It starts the game at scene 0 and reads the player's commands
// from standard input, one a line (see the README).
string line;
Play.Start();
while ((line = System.Console.ReadLine()) != null)
    Play.Do(line);
