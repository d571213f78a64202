/*
 * Starts the host and runs each line of standard input as a command until input ends.
 */
using System;

Host.Start();
string line;
while ((line = Console.ReadLine()) != null) Host.Run(line);
