<?xml version="1.0" encoding="utf-8"?>
<!-- Ověření preskripce jako HTML: každá položka odpovědi s jejími údaji. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8"/>
  <xsl:template match="/">
    <html><body>
      <h1>Ověření preskripce</h1>
      <table border="1">
        <xsl:for-each select="//*[not(*)][normalize-space(.)!='']">
          <tr><td><xsl:value-of select="local-name(..)"/></td><td><xsl:value-of select="local-name()"/></td><td><xsl:value-of select="."/></td></tr>
        </xsl:for-each>
      </table>
    </body></html>
  </xsl:template>
</xsl:stylesheet>
