using System;

/// <summary>
/// Thrown by a game's bet validation when the balance does not cover the chip.
/// </summary>
public class NotEnoughCoinsException : Exception
{
}

/// <summary>
/// Thrown by a game's bet validation when a seat or section would pass its bet limit.
/// </summary>
public class MaxLimitReachedException : Exception
{
}
