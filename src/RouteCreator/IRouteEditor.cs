namespace RouteCreator {
    /// <summary>
    /// All the necesary methods for displaying node web form and edit existing) 
    /// </summary>
    public interface IRouteEditor {

        string Name { get; set; }
        /// <summary>
        /// Holds several vehicle type codes, so a route can mix vehicle kinds.
        /// </summary>
        int[] VehicleType { get; set; }
        int LoopType { get; set; }
        float Speed { get; set; }
        int Amount { get; set; }
        float Frecuency { get; set; }

        void Edit();
        void Delete();

    }
}
