/// <summary>
/// Network error codes to identify the internal error 
/// where the desconnection has occurred.
/// </summary>
public enum NetError : short
{
    /// <summary> Unknown internal exception or error. </summary>
    UNKNONW,

    /// <summary> Internal breakdowns error (Vehicle, PC, ...). </summary>
    BREAKDOWN,

    /// <summary> Internal traffic error. </summary>
    TRAFFIC,

    /// <summary> Internal environment (Lighting and Weather) error. </summary>
    ENVIRONMENT,

    /// <summary> Error while spawning vehicles. </summary>
    SPAWN,

    /// <summary> Physics synchronization error between vehicles. </summary>
    NETPHYSICS,

    /// <summary> Boarding passengers error. </summary>
    PASSENGERS,

    /// <summary> Error while placing traffic entities on a scene. </summary>
    TRAFFIC_ENTITIES
}
