/*
 * Splits a trimmed command line into a command word and an optional parameter. A quoted span
 * anywhere in the input becomes the parameter; otherwise the second space-separated token does.
 */
using System;
using System.Text.RegularExpressions;

namespace SelneRia.POS.Core.Shared.Helpers
{
    public static class PosCommandParser
    {
        /// <summary>
        /// Parse a POS command
        /// E.g:
        ///     input : COMMAND_NAME [CC3342 "some text"]
        ///     parse command COMMAND_NAME and parameter CC3342
        ///     parse command COMMAND_NAME and parameter some text
        /// </summary>
        /// <param name="posCommand">POS command</param>
        /// <param name="command">Return command</param>
        /// <param name="parameter">Return parameter</param>
        public static void Parse(string posCommand,out string command,out string parameter)
        {
            // When no parameter is found, command stays empty or holds the whole input, and
            // parameter stays null. A null posCommand throws at Trim.
            command = string.Empty;
            parameter = null;
            posCommand = posCommand.Trim();
            // Matches the first span enclosed by matching double or single quotes, letting
            // backslash-escaped characters sit inside it.
            var match = Regex.Match(posCommand, @"([""'])(?:(?=(\\?))\2.)*?\1");
            // Found parameter enclosed in " or '
            if (match.Success) 
            {
                var arrayCommand = posCommand.Split(' ');
                if (!string.IsNullOrWhiteSpace(posCommand))
                {
                    if (arrayCommand.Length > 1 && match.Groups.Count > 0)
                    {
                        parameter = match.Groups[0].Value;
                        if (parameter.StartsWith("\""))
                        {
                            // Only double quotes are stripped. 'x y' keeps its quotes, while PRINT
                            // "some text" gives the parameter some text.
                            parameter = parameter.Substring(1, parameter.Length - 2);
                        }
                        command = arrayCommand[0];
                    }
                    else
                    {
                        // Quoted input with no space, such as "abc", becomes the command as a
                        // whole.
                        command = posCommand;
                    }
                }
            }
            else
            {
                var arrayCommand = posCommand.Split(' ');
                if (posCommand != string.Empty)
                {
                    if (arrayCommand.Length > 1)
                    {
                        // Only the second token is kept. PAY CC3342 X gives PAY and CC3342, and
                        // the double space in "A  B" gives an empty parameter.
                        parameter = arrayCommand[1];
                        command = arrayCommand[0];
                    }
                    else
                    {
                        command = posCommand;
                    }
                }
            }
        }
    }
}
