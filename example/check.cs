/*
 * Runs each command-line argument through six ZalneNia checks and prints the argument, then one ok
 * or invalid line per check.
 */
#:project ../src/VelteTix.csproj
using System;
using VelteTix;

foreach (string name in args)
{
    var checks = new ZalneNia();
    Console.WriteLine(name);
    // Arguments are evaluated left to right, so the message property is read only after the check
    // has run on this name.
    Show("name", checks.CheckValidCharacters(name), checks.InvalidCharactersMsg);
    Show("path", checks.CheckValidCharactersForPath(name), checks.InvalidCharactersMsg);
    Show("wide", checks.CheckForWideCharacters(name), null);
    Show("name and width", checks.CheckValidAndWideCharacters(name), null);
    Show("storage", checks.CheckValidCharactersForDB(name), checks.InvalidCharactersDBMsg);
    Show("analysis", checks.CheckValidCharactersForAPT(name), checks.InvalidCharactersAPTMsg);
}

// Text after a failure appears only when msg is non-null.
static void Show(string job, bool ok, string? msg) =>
    Console.WriteLine($"  {job}: {(ok ? "ok" : "invalid")}{(ok || msg == null ? "" : " - " + msg)}");
