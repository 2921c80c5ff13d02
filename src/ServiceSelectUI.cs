using UnityEngine;

// The service-select screen's component (the prefab "GUI/ServiceSelectUI").
public class ServiceSelectUI : MonoBehaviour {

}
