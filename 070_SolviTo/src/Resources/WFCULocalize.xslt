<?xml version="1.0" encoding="utf-8"?>
<!-- Keeps the names and descriptions in the user's language (langTarget), else the English ones,
     else those without a language; everything else is copied. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:w="urn://www.factorytalk.net/schema/2004/WFCU">
  <xsl:param name="langTarget" select="'en'" />
  <xsl:template match="@*|node()">
    <xsl:copy><xsl:apply-templates select="@*|node()" /></xsl:copy>
  </xsl:template>
  <xsl:template match="w:DisplayName[@xml:lang]|w:Description[@xml:lang]">
    <xsl:variable name="name" select="local-name()" />
    <xsl:variable name="same" select="../*[local-name() = $name][@xml:lang]" />
    <xsl:choose>
      <xsl:when test="@xml:lang = $langTarget">
        <xsl:copy><xsl:apply-templates select="@*|node()" /></xsl:copy>
      </xsl:when>
      <xsl:when test="not($same[@xml:lang = $langTarget]) and starts-with(@xml:lang, 'en')">
        <xsl:copy><xsl:apply-templates select="@*|node()" /></xsl:copy>
      </xsl:when>
    </xsl:choose>
  </xsl:template>
</xsl:stylesheet>
