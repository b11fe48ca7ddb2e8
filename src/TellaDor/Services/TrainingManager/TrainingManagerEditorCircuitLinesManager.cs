/*
 * Tracks the scene's circuit lines and the one being built. InitializeInScene replaces Lines with
 * the CircuitLineController objects found in the scene; CreateCircuitLine adds a new line, makes
 * it the line under edit and gives it its first node at the click point. Later clicks add nodes
 * through CreateCircuitLineNode.
 */
using System.Collections.Generic;
using RouteCreator;
using UnityEngine;

namespace TellaDor.Services.TrainingManager
{
    /// <summary>
    /// Circuit lines of the editor: the line under edit takes a node on each click while
    /// createCircuitLineNodeOnclick is set.
    /// </summary>
    public class TrainingManagerEditorCircuitLinesManager
    {
        public bool createCircuitLineNodeOnclick;
        public bool _underInitCreationLine;
        public Transform _selectedNode;

        public List<CircuitLineController> Lines { get; private set; } = new List<CircuitLineController>();
        private CircuitLineController underEditModeLine;

        public void InitializeInScene()
        {
            Lines.Clear();
            Lines.AddRange(Object.FindObjectsOfType<CircuitLineController>());
        }

        public CircuitLineController GetUnderEditModeLine()
        {
            return underEditModeLine;
        }

        public void CreateCircuitLine(Vector3 initPos)
        {
            // The name uses the count before adding, e.g. with two lines the new one is
            // CircuitLine2.
            underEditModeLine = new GameObject("CircuitLine" + Lines.Count).AddComponent<CircuitLineController>();
            Lines.Add(underEditModeLine);
            _underInitCreationLine = true;
            CreateCircuitLineNode(underEditModeLine, initPos);
        }

        public void CreateCircuitLineNode(CircuitLineController line, Vector3 pos)
        {
            // A null line is ignored, so a click with no line under edit adds nothing.
            if (line != null)
            {
                line.AddNode(pos);
            }
        }

        /// <summary>
        /// Resolving a gizmo drops the node selection and turns keyboard shortcuts back on.
        /// </summary>
        public void OnResolveGizmo(IInputMapService inputMapService)
        {
            _selectedNode = null;
            inputMapService.SetKeyboardMapEnabled(true);
        }
    }
}
