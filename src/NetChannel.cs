/// <summary>
/// Channel numbers must match the network channel configuration on every machine in the session.
/// </summary>
public static class NetChannel
{
    /// <summary> Channel used for vehicle messages, such as damages. </summary>
    public const int VehicleChannel = 2;

    /// <summary> Channel used for traffic-related messages. </summary>
    public const int TrafficChannel = 3;

    /// <summary> Channel used for transform synchronization between different machines on the same session. </summary>
    public const int TransformChannel = 4;

    /// <summary> Channel used for not channel-specific messages. </summary>
    public const int MiscelaneaChannel = 5;
}
