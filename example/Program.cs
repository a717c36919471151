/*
 * Feeds each input line to Host.Run, echoes its output, then prints the final state.
 */
using System;

Host host = new Host();
string line;
while ((line = Console.ReadLine()) != null)
{
    Console.Write(host.Run(line));
}
Console.Write(host.State());
