<?xml version="1.0" encoding="utf-8"?>
<!-- The topics as an HTML page: a table a topic, then the notes. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" />
  <xsl:template match="/Topics">
    <html>
      <body>
        <xsl:if test="not(Topic)"><p>No changes.</p></xsl:if>
        <xsl:for-each select="Topic">
          <h2><xsl:value-of select="@title" /></h2>
          <table border="1">
            <tr><th>Product</th><th>Name</th><th>Setting</th></tr>
            <xsl:for-each select="Item">
              <tr><td><xsl:value-of select="@product" /></td><td><xsl:value-of select="@name" /></td><td><xsl:value-of select="@setting" /></td></tr>
            </xsl:for-each>
          </table>
        </xsl:for-each>
        <xsl:for-each select="Note">
          <h3><xsl:value-of select="@title" /></h3>
          <xsl:copy-of select="node()" />
        </xsl:for-each>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
