/*
 * Contract for reading an integer, given a directory path and an XPath expression.
 */
using System;
		
namespace SyvaRex.Server.Common.Core.Utils.FileUtils {
	public interface IXmlTextReaderManager {

    int ReadInt(String pathDir, String xPath);

	}

}
