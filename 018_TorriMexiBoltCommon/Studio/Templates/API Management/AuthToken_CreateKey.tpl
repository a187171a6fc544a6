{
  "apply_policies": [],
  "access_rights": {}
}
