<?xml version="1.0" encoding="utf-8"?>
<!-- An error list (title and messages) as an HTML page. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:e="urn://www.factorytalk.net/schema/2004/WFCU/Errors">
  <xsl:output method="html" />
  <xsl:template match="/e:ErrorList">
    <html>
      <body>
        <h2><xsl:value-of select="e:Title" /></h2>
        <ul>
          <xsl:for-each select="e:Error">
            <li><xsl:value-of select="e:Message" /></li>
          </xsl:for-each>
        </ul>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
