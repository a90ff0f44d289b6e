// Lets the tests reach the stand-ins' internal test hooks (the billing store account, the resets).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Game.Tests")]
