// Stand-in for UniRate, the store rating prompt: the prompt needs a network, which this program
// does not use, so it only says so.
using UnityEngine;

public class UniRate
{
    public static readonly UniRate Instance = new UniRate();

    public void RateIfNetworkAvailable() { Engine.Print("rate: the rating prompt needs a network"); }
}
