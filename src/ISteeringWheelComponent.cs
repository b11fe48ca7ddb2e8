/// <summary>
/// Declares initialization with dead zone, bias and scale flag, then steering input.
/// </summary>
public interface ISteeringWheelComponent
{
    void Init(float deadZone, float bias, bool scale);

    void SetInput(float steerWheel);
}
