using UnityEngine.Networking;

/// <summary> Delegate used when spawning a network message listener. </summary>
public delegate void NetMessageDelegate<T>(T message) where T : MessageBase, new();

/// <summary> All message types that can be sent and received on the local network. </summary>
public enum NetMessageType : short
{
    // Exercise Organization
    EXERCISE_PARAMETERS = 1000,
    /// <summary>
    /// Sent when a client needs the exercise parameters it has not received.
    /// </summary>
    EXERCISE_PARAMETERS_REQUEST = 1001,
    /// <summary>
    /// Sent when a client is not yet ready.
    /// </summary>
    CLIENT_NOT_READY = 1002,

    // From Presentation Interface
    PI_LEAVING_SESSION = 101,
    /// <summary>
    /// PI_ codes in this group cover the PI closing or leaving; SIM_CLOSE_SESSION comes from a
    /// simulator.
    /// </summary>
    PI_CLOSED = 102,
    SIM_CLOSE_SESSION = 103,

    // Traffic Spawn Communications
    SPAWN_REQUEST = 200,
    /// <summary>
    /// Answer to SPAWN_REQUEST.
    /// </summary>
    SPAWN_RESPONSE = 201,

    /// <summary>
    /// Destroy and repair messages share the traffic spawn range.
    /// </summary>
    DESTROY_REQUEST = 202,
    REPAIR_FAILURES = 203,
    REPAIR_FAILURE = 204,

    INFRACTION_EVENT = 205,
    /// <summary>
    /// Request and response pair for the maximum infraction points.
    /// </summary>
    INFRACTION_MAXPOINTS_REQUEST = 206,
    INFRACTION_MAXPOINTS_RESPONSE = 207,
    INFRACTION_POINTS_EVENT = 208,

    // Environment Signals
    ENVIRONMENT_INITIALPRESET = 301,
    /// <summary>
    /// Code 302 is not used in this range.
    /// </summary>
    ENVIRONMENT_CHANGEMODIFIER = 303,
    ENVIRONMENT_CONFIGURATION = 304,
    ENVIRONMENT_EVENT = 305,

    // DeformableMesh Material Component
    ENVIRONMENT_DEFORMABLE_SURFACE = 306,
    /// <summary>
    /// Request and answer pair for a deformable surface's initial status.
    /// </summary>
    DEFORMABLESURFACE_INITIALSTATUS_REQUEST = 307,
    DEFORMABLESURFACE_INITIALSTATUS = 308,
    DEFORMABLESURFACE_THICKNESS_DEFAULT = 309,

    // Environment FogVolume
    ENVIRONMENT_FOG_LEVEL = 310,
    /// <summary>
    /// Fog level changes and initial fog sent on join.
    /// </summary>
    ENVIRONMENT_INITIALFOG = 311,

    // Miscellaenous
    PI_EVENT = 401, // General event message issued to the PI
    /// <summary>
    /// Further messages issued to the PI.
    /// </summary>
    PI_ERROR = 402,
    PI_SPAWNDISTANCE = 403,
    PI_SPAWNRESPONSE = 404,
    PI_PHYSICS_CHANGE = 405,
    PI_PHYSICS = 406, // General physics info message issued to the PI
    PI_SNOWPLOW_MODE = 407,
    PI_USERSPAWNRESPONSE = 408,

    // Traffic Light Devices:
    TRAFFICLIGHT_INFO = 504,
    /// <summary>
    /// Request paired with TRAFFICLIGHT_INFO.
    /// </summary>
    TRAFFICLIGHT_REQUEST = 505,

    // Passengers Event Messages
    BOARD_PASSENGERS = 550,
    /// <summary>
    /// Passenger boarding messages; pieces request and response come as a pair.
    /// </summary>
    UNBOARD_PASSENGERS = 551,
    RELEASE_PASSENGERS = 552,
    PIECES_PASSENGERS_REQUEST = 553,
    PIECES_PASSENGERS_RESPONSE = 554,

    // Vehicle Networking Messages!
    VEHICLE_INFO = 601,
    /// <summary>
    /// Vehicle messages; syncs and unsyncs start and stop transform synchronization.
    /// </summary>
    VEHICLE_CAMERA_PIVOTS = 602,
    VEHICLE_TRANSFORM_SYNCS = 603,
    VEHICLE_TRANSFORM_UNSYNCS = 604,

    // Request/Response 
    SESSIONTIME_REQUEST = 701,
    /// <summary>
    /// Session time request and its response.
    /// </summary>
    SESSIONTIME_RESPONSE = 702,

    // Traffic Telemetry Response
    TELEMETRY_REQUEST = 801,
    /// <summary>
    /// Telemetry request and its reply.
    /// </summary>
    TELEMETRY = 802,

    // Initial status 
    DEFORMABLEMESH_INITIALSTATUS = 901,
    /// <summary>
    /// Initial deformable mesh status and per-tile changes.
    /// </summary>
    DEFORMABLEMESH_TILEMODIFIED = 902,

    // Free Route Arrow Networking Messages
    FREEROUTEARROW_INITSETTINGS_REQUEST = 1102, // --> Client needs settings on init.
    FREEROUTEARROW_INITSETTINGS_RESPONSE = 1103, // <-- PI sends circuit info.

    // Traffic entities Networking Messages
    PIECES_CIRCUITLINES_REQUEST = 1201, // --> Client needs circuit lines on init.
    PIECES_CIRCUITLINES_RESPONSE = 1202, // <-- PI sends lines payload.
    
    // Particle DynamicWater:
    PARTICLES_DATA_REQUEST = 1203,                   //  --> Request to PI
    PARTICLES_DATA_RESPONSE = 1204,                  // <--  Response from the PI

    // Cargo Dumper
    UNLOAD_CARGO = 1205,        // Communicates that a cargo has been unloaded in the PI //
    /// <summary>
    /// Initial cargo unload status.
    /// </summary>
    UNLOAD_CARGO_INITIALSTATUS = 1206,
   
    // AGX Vehicle
    AGX_VEHICLE_INFO = 2000,

    // Traffic type
    TM_ASSET_STATUS_REQUEST = 1207,
    /// <summary>
    /// Values must stay unique across the enum since they identify messages on the wire.
    /// </summary>
    TM_ASSET_STATUS_RESPONSE = 1208,
}
