using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RemoveRoutePartClickHandler : MonoBehaviour, IPointerClickHandler
{
    public GameObject routePartToDelete;

    //testa se o objeto precisar ser deletado eh o primeiro e o segundo objeto 
    //nao eh um aeroporto hard ou non hard (aquele vermelho)
    //se nao for, esta clicando para tornar a primeira parte da rota um waypoint
    //entao tem que tirar isso 
    public void OnPointerClick(PointerEventData eventData)
    {
        HUDClickSound.playClickSound();
        RoutePartInfo routeInfo = routePartToDelete.GetComponent<RoutePartInfo>();
        GPSMissionsManager gpsManager = FindObjectOfType<GPSMissionsManager>();
        if (routeInfo.fixInfo.type == FixTypes.AirportHard || routeInfo.fixInfo.type == FixTypes.AirportNonHard)
        {
            if (gpsManager.routesContent.GetChild(0) == routeInfo.GetComponent<RectTransform>() &&
                gpsManager.routesContent.childCount > 1 && gpsManager.routesContent.GetChild(1).GetComponent<RoutePartInfo>().fixInfo.type != FixTypes.AirportHard &&
                gpsManager.routesContent.GetChild(1).GetComponent<RoutePartInfo>().fixInfo.type != FixTypes.AirportNonHard)
            {
                gpsManager.messageBox.ShowMessage(MessageBox.MessageType.FirstAirport);
                return;
            }
            else if (gpsManager.routesContent.GetChild(0) == routeInfo.GetComponent<RectTransform>() &&
                gpsManager.routesContent.childCount > 1)
            {
                if (gpsManager.routesContent.GetChild(1).GetComponent<RoutePartInfo>().fixInfo.type == FixTypes.AirportHard ||
                    gpsManager.routesContent.GetChild(1).GetComponent<RoutePartInfo>().fixInfo.type == FixTypes.AirportNonHard)
                {
                    //se o proximo aeroporto nao estiver desbloqueado e esse primeiro que esta sendo deletado for o 
                    // proprio aeroporto desbloqueado, tem que mostrar o aviso e nao deletar  
                    if (!GPSMissionsManager.CheckAirportIsUnlocked(gpsManager.routesContent.GetChild(1).name.Trim()))
                    {
                        gpsManager.messageBox.ShowMessage(MessageBox.MessageType.UnlockAirports);
                        return;
                    }
                }
            }

            routeInfo.fixGameObject.GetComponent<Image>().color = 
                GPSMissionsManager.CheckAirportIsUnlocked(routeInfo.fixInfo.name) ?
                Color.white : gpsManager.LockedAirportColor;
        }
        else
        {
            routeInfo.fixGameObject.GetComponent<Image>().color = Color.white;         
        }
       
        FindObjectOfType<GPSMissionsManager>().RemoveRoutePart(routePartToDelete);
    }
}
