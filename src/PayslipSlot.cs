/*
 * Serializable record of one seat with its chip amount and win prize, set by the constructor.
 */
using System;
using System.Numerics;
using Galnevio;

[Serializable]
public class PayslipSlot
{
    public String seat;

    public int chip;

    public int winPrize;

    public PayslipSlot(string seat, int chip, int winPrize)
    {
        this.winPrize = winPrize;
        this.chip = chip;
        this.seat = seat;
    }
}
