namespace Reports
{
    /// <summary>The parties we owe: each contact whose account balance is below zero.</summary>
    public class BestankararanGrid : BedehkararanGrid
    {
        public static new bool refresh;

        public BestankararanGrid()
            : base("بستانکاران", -1)
        {
        }
    }
}
