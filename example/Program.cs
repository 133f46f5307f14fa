using System;

/// <summary>
/// Lays out the scene, runs its first frame, then answers each command on standard input with a status line.
/// </summary>
public static class Program {
    public static void Main() {
        Game.Build();
        string line;
        while ((line = Console.ReadLine()) != null) {
            if (line.Trim().Length > 0) {
                Console.WriteLine(Game.Execute(line.Trim()));
            }
        }
    }
}
