/*
 * Base for a statistic tied to one data-bus key. SubscribeBus stores the bus and registers
 * OnChangedValue for that key, and OnDisable removes that registration. Subclasses supply the
 * value through GetResponse, which BuildXmlNode wraps in an element named after the header.
 */
using TellaDor.Services;
using System;
using System.Globalization;

public abstract class Statist
{
    protected IDataBusService busService;
    protected String _header;
    protected DataBusKey _key;
    protected string _locution;
    protected bool _inResultsScreen;

    public Statist(String header)
    {
        _header = header;
    }

    public Statist(string header, DataBusKey key)
    {
        _header = header;
        _key = key;
    }

    public Statist(string header, DataBusKey key, string locution) : this(header, key)
    {
        _locution = locution;
    }

    public Statist(string header, DataBusKey key, string locution, bool inResultsScreen) : this(header, key, locution)
    {
        _inResultsScreen = inResultsScreen;
    }

    public virtual void SubscribeBus(IDataBusService busService)
    {
        this.busService = busService;

        // A null bus is still stored, and then nothing is registered; OnDisable makes the same
        // check.
        if (ObjectUtil.IsNotNull(busService))
        {
            busService.SubscribeOnChangeValue(_key, OnChangedValue);
        }
    }

    public virtual void OnDisable()
    {
        if (ObjectUtil.IsNotNull(busService))
        {
            busService.UnsubscribeOnChangeValue(_key, OnChangedValue);
        }
    }

    public string Header { get { return _header; } }

    public string Locution { get { return _locution; } }

    public bool InResultsScreen { get => _inResultsScreen; }

    protected abstract void OnChangedValue(DataBusObject obj);

    public abstract object GetResponse();

    public virtual string BuildXmlNode()
    {
        // InvariantCulture keeps a float such as 1.5 written as "1.5" on any locale, and a null
        // response becomes an empty element.
        return "<" + Header + ">" + Convert.ToString(GetResponse(), CultureInfo.InvariantCulture) + "</" + Header + ">";
    }

    public virtual void OnFinalValue()
    {
    }
}
