namespace CytaLor.indicator
{
    /// <summary>
    /// Column indexes of the wave-trend table: the five candle columns, then the columns Wt adds
    /// in the order it adds them.
    /// </summary>
    enum TYPE
    {
        DateTime = 0,
        open = 1,
        close = 2,
        high = 3,
        low = 4,
        ap = 5,
        esa = 6,
        dabs = 7,
        d = 8,
        ci = 9,
        tci = 10,
        wt1 = 11,
        wt2 = 12
    }
}
