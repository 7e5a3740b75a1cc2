/// <summary>
/// The project types the New Project menu offers, and their labels.
/// </summary>
public static class GenProjSetting
{
	/// <summary>The label of a project type (the menu's numbers) with its flag (1 multiple discs, 2 compilation disc, 4 extended).</summary>
	public static string projTypeToInfoStr(int type, uint flag)
	{
		string label;
		switch (type)
		{
		case 1: return (flag & 2) != 0 ? AppUtilities.GetIsoCompilationLabel() : AppUtilities.GetIsoSingleDiscLabel();
		case 2: return AppUtilities.GetIsoMultiDiscLabel();
		case 21: return AppUtilities.GetIsoMultiDisc3BdLabel();
		case 9: label = "Application Package"; break;
		case 10: label = "Patch Package"; break;
		case 11: label = "Remaster Package"; break;
		case 12: label = "Additional Content Package (with extra data)"; break;
		case 13: label = "Additional Content Package (without extra data)"; break;
		case 14: label = "Additional Content Package (add-on)"; break;
		case 15: label = "Theme Package"; break;
		default: return string.Format("Project Type {0}", type);
		}
		if ((flag & 1) != 0)
			label += " (for multiple disc application)";
		if ((flag & 4) != 0)
			label += " (extended size)";
		return label;
	}
}
