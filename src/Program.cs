using UnityEngine;


/// <summary>
/// This class has no members, and none of the shown files refers to it.
/// </summary>
class Program{

}
