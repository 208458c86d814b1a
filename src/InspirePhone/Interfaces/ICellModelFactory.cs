namespace InspirePhone.Interfaces
{
    /// <summary>
    /// Contract for CellModel in order to create new card tiles.
    /// </summary>
    public interface ICellModelFactory
    {
        /// <summary>
        /// datasource is untyped, so each implementation decides which object types it accepts.
        /// </summary>
        void PopulateCellModel(object datasource);
    }
}
