/*
 * Feeds each console input line to one Scene and prints its reply until input ends.
 */
using System;

public static class Program
{
    public static void Main()
    {
        Scene scene = new Scene();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine(scene.Run(line));
        }
    }
}
