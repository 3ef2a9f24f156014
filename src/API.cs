/*
 * Declares an empty subclass of ServiceManager.API with no members.
 */
using UnityEngine;

public class API : ServiceManager.API {
}
