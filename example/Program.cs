namespace HeroCasting.Example
{
    using System;

    /// <summary>
    /// Starts the game at the main menu and runs the typed commands, one a line, until the game
    /// quits or the input ends.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            var host = new Host();
            Console.Write(host.Show());
            string line;
            while (!host.Quit && (line = Console.ReadLine()) != null)
            {
                Console.Write(host.Execute(line));
            }
        }
    }
}
