using System.Reflection;
using PrireNor.PM.Common;

[assembly: AssemblyTitle(AssemblyConstants.COMMON_ASSEMBLY_TITLE)]
[assembly: AssemblyDescription(AssemblyConstants.COMMON_ASSEMBLY_DESCRIPTION)]
[assembly: AssemblyConfiguration(AssemblyConstants.ASSEMBLY_CONFIGURATION)]
[assembly: AssemblyCompany(AssemblyConstants.ASSEMBLY_COMPANY)]
[assembly: AssemblyProduct(AssemblyConstants.ASSEMBLY_PRODUCT)]
[assembly: AssemblyCopyright(AssemblyConstants.ASSEMBLY_COPYRIGHT)]
[assembly: AssemblyTrademark(AssemblyConstants.ASSEMBLY_TRADEMARK)]
[assembly: AssemblyCulture(AssemblyConstants.ASSEMBLY_CULTURE)]
[assembly: AssemblyVersion(AssemblyConstants.ASSEMBLY_VERSION)]
