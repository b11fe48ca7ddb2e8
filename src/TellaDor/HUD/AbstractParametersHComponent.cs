/*
 * Base for HUD components that collect parameter edits. StoreParameter records values by ID in a
 * dictionary, GetParameter reads them back, and SaveParameters hands the exercise configuration
 * and the collected values to the context service.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TellaDor.Configuration;
using TellaDor.Services;
using Zenject;

namespace TellaDor.HUD
{
    public abstract class AbstractParametersHComponent : AbstractHComponent, ICanStoreParameters
    {
        private static readonly string LOG_TAG = nameof(AbstractParametersHComponent);

        [Inject] protected IContextService _context;
        [Inject] protected IConfiguration _configuration;

        protected IExerciseConfiguration exerciseConfiguration;
        protected ConfigurationParamDB _configDB;
        protected ResultDB _resultDB;

        protected Dictionary<string, string> 
            _modifiedParameters = new Dictionary<string, string>();
        public Dictionary<string, string> ModifiedParameters
        {
            get { return _modifiedParameters; }
        }

        public VerticalLayoutGroup MenuGrid { get; protected set; }

        public void StoreParameter(string paramID, string paramValue)
        {
            // Indexer assignment overwrites an existing ID, so storing the same ID twice keeps
            // only the last value.
            _modifiedParameters[paramID] = paramValue;
        }

        public string GetParameter(string paramID)
        {
            // IDs that were never stored return null rather than throwing.
            if (_modifiedParameters.ContainsKey(paramID))
            {
                return _modifiedParameters[paramID];
            }

            return null;
        }

        public void SaveParameters()
        {
            // The context gets the current exercise configuration before it receives the modified
            // parameters for validation.
            _context.CurrentExerciseConfiguration = exerciseConfiguration;
            _context.ValidateParameters(_modifiedParameters);
            Debug.Log(LOG_TAG + "Stored parameters in context");        
        }

        protected void RefreshGridPosition()
        {
            // MenuGrid has only a protected setter, so it stays null until a subclass assigns it,
            // and this refresh does nothing until then.
            if (ObjectUtil.IsNotNull(MenuGrid))
            {
                MenuGrid.CalculateLayoutInputVertical();
            }
        }
    }
}
