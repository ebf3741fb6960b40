/*
 * Prints a startup message, then keeps the process running indefinitely.
 */
using System;

namespace fakeserver
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("Fake server....press any key to exit");
            // Nothing exits this loop, so only external termination ends the process.
            while(true)
            {
                System.Threading.Thread.Sleep(1000);
            }
        }
    }
}
