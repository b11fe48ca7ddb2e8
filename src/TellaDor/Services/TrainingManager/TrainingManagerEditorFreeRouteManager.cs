/*
 * Tracks the scene's free routes and the one being built. InitializeInScene replaces Routes with
 * the FreeRouteController objects found in the scene; CreateFreeRoute adds a new route, makes it
 * the route under edit and places its first node at the click point, after which
 * CreateFreeRouteNode adds the rest.
 */
using System.Collections.Generic;
using RouteCreator;
using UnityEngine;

namespace TellaDor.Services.TrainingManager
{
    /// <summary>
    /// Free routes of the editor: the route under edit takes a node on each click while
    /// CreateFreeRouteNodeOnClick is set. Characters placed on a route are its children.
    /// </summary>
    public class TrainingManagerEditorFreeRouteManager
    {
        public bool CreateFreeRouteNodeOnClick { get; set; }
        public bool _underInitCreationRoute;
        public FreeRouteNode _selectedNode;

        public List<FreeRouteController> Routes { get; private set; } = new List<FreeRouteController>();
        private FreeRouteController underEditModeRoute;

        public void InitializeInScene()
        {
            Routes.Clear();
            Routes.AddRange(Object.FindObjectsOfType<FreeRouteController>());
        }

        public FreeRouteController GetUnderEditModeRoute()
        {
            return underEditModeRoute;
        }

        public void CreateFreeRoute(Vector3 initPos)
        {
            // The name uses the count before adding, e.g. with three routes the new one is
            // FreeRoute3.
            underEditModeRoute = new GameObject("FreeRoute" + Routes.Count).AddComponent<FreeRouteController>();
            Routes.Add(underEditModeRoute);
            _underInitCreationRoute = true;
            CreateFreeRouteNode(underEditModeRoute, initPos);
        }

        public void CreateFreeRouteNode(FreeRouteController freeRoute, Vector3 pos)
        {
            // A null route is ignored, so no node is added without a route under edit.
            if (freeRoute != null)
            {
                freeRoute.AddNode(pos);
            }
        }

        public void OnResolveGizmo(IInputMapService inputMapService)
        {
            _selectedNode = null;
            inputMapService.SetKeyboardMapEnabled(true);
        }

        public bool isRouteExtraChar(GameObject character)
        {
            // True when the character or any ancestor carries a FreeRouteController.
            return character.GetComponentInParent<FreeRouteController>() != null;
        }
    }
}
