/// <summary>
/// A single-method contract for anything that applies an upgrade through GetUpgrade.
/// </summary>
interface IUpgradable
{
    void GetUpgrade();
}
