/// <summary>
/// The kinds of crowd person that CrowdController animates.
/// </summary>
public enum Crowdtype
{
    bench,
    Dancing,
    idle
}
