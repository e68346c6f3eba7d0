using UnityEngine;


/// <summary>
/// This class has no members, and nothing refers to it.
/// </summary>
class Program{

}
