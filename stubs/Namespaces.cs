// Stand-in for the map kit (KGFUtils, KGFUtils.Settings) and the terrain tool
// (VacuumShaders.TerrainToMesh) that the scripts name only in using lines: empty namespaces.
namespace KGFUtils.Settings { }
namespace VacuumShaders.TerrainToMesh { }
