/*
 * Captures a statistic once at the end of an exercise instead of following changes: SubscribeBus
 * only stores the bus, and OnFinalValue reads the key's current value when the bus is ready.
 */
using TellaDor;
using TellaDor.Services;

public class EndExerciseStatist : Statist
{
    private object finalStatistic;

    public EndExerciseStatist(string header, DataBusKey key, string locution) : base(header, key, locution)
    {
    }

    public override void SubscribeBus(IDataBusService busService)
    {
        this.busService = busService;
    }

    public override void OnDisable()
    {

    }

    public override void OnFinalValue()
    {
        if (ObjectUtil.IsNotNull(busService) && busService.IsServiceReady)
        {
            DataBusObject busObject;
            busService.TryRead(_key.key, out busObject);
            // A missing key logs an error and leaves finalStatistic as it was, null if never read.
            if (busObject == null)
            {
                UnityEngine.Debug.LogError($"{this.GetType()} La clave {_key.key} no se encuentra en el dataBus");
                return;
            }
            finalStatistic = busObject.Value;
        }
    }

    protected override void OnChangedValue(DataBusObject obj)
    {

    }

    public override object GetResponse()
    {
        return finalStatistic;
    }
}
