using TellaDor.Services;
/// <summary> Interface for Mapper Classes </summary>
public interface IMapper
{
    /// <summary> Method for obtain Input Service, for use key inputs on maps</summary>
    /// <param name="inputServices">Service for Communication beetween inputs and Unity editor.</param>
    void Initilize(IInputService inputServices);

    /// <summary> Check of every map element instantiated </summary>
    void MapCheck();
}
