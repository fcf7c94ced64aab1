<?xml version="1.0" encoding="utf-8"?>
<!-- The changes as plain text: one line an exception, under its kind. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:w="urn://www.factorytalk.net/schema/2004/WFCU">
  <xsl:output method="text" />
  <xsl:variable name="nl" select="'&#13;&#10;'" />
  <xsl:template match="/">
    <xsl:if test="//w:ProcessException">
      <xsl:value-of select="concat('Programs', $nl)" />
      <xsl:for-each select="//w:ProcessException">
        <xsl:value-of select="concat('  ', @product, ': ', @pathName, $nl)" />
      </xsl:for-each>
    </xsl:if>
    <xsl:if test="//w:PortException">
      <xsl:value-of select="concat('Ports', $nl)" />
      <xsl:for-each select="//w:PortException">
        <xsl:value-of select="concat('  ', @product, ': ', @id, ' ', @portNumber, ' ', @portType, $nl)" />
      </xsl:for-each>
    </xsl:if>
    <xsl:if test="//w:ICMPException">
      <xsl:value-of select="concat('ICMP commands', $nl)" />
      <xsl:for-each select="//w:ICMPException">
        <xsl:value-of select="concat('  ', @product, ': ', @command, $nl)" />
      </xsl:for-each>
    </xsl:if>
  </xsl:template>
</xsl:stylesheet>
